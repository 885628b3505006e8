/*
 * Plays background music on one AudioSource and pooled one-shot or looping sounds, loading clips
 * by a "type/name" path and caching them per key. A single instance is created on demand from a
 * prefab and persists across scenes, and Awake reads the music and sound-effect switches from
 * player prefs once. Each clip gets an ActiveSoundInfo holding up to five SoundObjects that play
 * it at the same time. When an object finishes, its callback removes it from that list and returns
 * it to a shared queue for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	#region instance
	private static SoundManager s_instance;

	public static SoundManager instance
	{
		get
		{
			// Uses Unity's overloaded null check, so a destroyed instance also triggers a reload;
			// OnDestroy clears the field as well.
			if (s_instance == null)
			{
				CreateSoundManager();
			}
			return s_instance;
		}
	}

	protected Transform m_cachedTransform;

	public Transform cachedTransform
	{
		get
		{
			if (m_cachedTransform == null)
			{
				m_cachedTransform = transform;
			}
			return m_cachedTransform;
		}
	}

	public GameObject soundSourcePool;
	public AudioSource bgmSource;

	public static void CreateSoundManager()
	{
		if (s_instance == null)
		{
			// Instantiate runs Awake on an active prefab, so initialization has already happened
			// before the component is stored below.
			GameObject prefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.None, "UI/SoundManager");
			GameObject gameObj = Instantiate(prefab) as GameObject;
			s_instance = gameObj.GetComponent<SoundManager>();

		}
	}

	void Awake()
	{
		// Keeps the manager, its sound pool and its bgm source alive across scene loads.
		DontDestroyOnLoad(gameObject);
		_init();
	}

	void OnDestroy()
	{
		// Lets the next access to instance build a fresh manager.
		s_instance = null;
	}
	#endregion

	/// <summary>
	/// 사운드 종류
	/// </summary>
	public enum SoundType
	{
		bgm,
		character,
		effect,
		enemy,
		ingame,
		outofindex
	}

	/// <summary>
	/// bgm 종류
	/// </summary>
	public enum bgmSoundName
	{
		none = -1,
		ingame_basic,
		ingame_boss,
		main_bgm,
		main_title,
		recruit,
		synopsis_bgm,
		efc_bgm,
		ingame_china,
		outofindex
	}

	/// <summary>
	/// 캐릭터 보이스 종류
	/// </summary>
	public enum characterSoundName
	{
		none = -1,
		camp_attack,
		camp_attack_special,
		camp_die,
		hit_basic,
		hit_camp,
		tower_attack,
		tower_neutral,
		tower_ready,
		die,
		boss_1,
		throw_basic,
		enemy_laser,
		boss_attack_1,
		chieftain_attack,
		chieftain_summon,
		chieftain_skill,
		golden_savior_skill,
		golden_savior_skill_ready,
		golden_savior_summon,
		herodisasterguy_skill,
		herodisasterguy_skill_ready,
		herodisasterguy_summon,
		monarch_attack,
		monarch_summon,
		attack_gun,
		attack_shotgun,
		attack_welder,
		boss_attack_2,
		boss_eniac,
		hit_bomb,
		hit_iron,
		hit_stone,
		hit_yellow,
		throw_ball,
		throw_basic_2,
		throw_heavy,
		vulcan,
		tower_iced,
		tower_poison,
		tower_elevator,
		bacchus_heal,
		bacchus_skill,
		bacchus_summon,
		effect_camera,
		effect_john,
		effect_sword,
		effect_whistle,
		glass_hit,
		billiejoe_skill_ready,
		billiejoe_summon,
		dupont_skill_ready,
		dupont_summon,
		effect_bird,
		john_summon,
		effect_chicken,
		effect_bigshot,
		effect_rowdy,
		hunk_skill_ready,
		hunk_sumon,
		miss_z_skill_ready,
		miss_z_summon,
		mrwang_skill_ready,
		mrwang_summon,
		smith_skill_ready,
		smith_summon,
		effect_bigfoot,
		effect_sharapova,
		fedor_skill_ready,
		fedor_summon,
		great_skill_ready,
		great_summon,
		victor_skill_ready,
		victor_summon,
		effect_ovcharka,
		effect_robot,
		deathless_eniac_skill_ready,
		effect_beer_crawfish,
		ironwalker_attack,
		ironwalker_summon,
		putin_summon,
		effect_fire,
		penguin_kill_ready,
		penguin_summon,
		battlebear_skill_ready,
		battlebear_summon,
		chef_attack,
		chinalion_attack,
		fengxian_attack,
		guanyu_skill_ready,
		guanyu_summon,
		hit_big_sword,
		mongolian_attack,
		mongolking_attack,
		mrhong_skill_ready,
		mrhong_summon,
		panda_skill_ready,
		panda_summon,
		partisan_skill_ready,
		partisan_summon,
		po_attack,
		whitewitch_attack,
		attack_juki,
		attack_coich,
		huyuka_skill_ready,
		huyuka_summon,
		manami_skill_ready,
		manami_summon,
		neko_attack,
		samurai_skill_ready,
		samurai_summon,
		shiro_attack,
		shiro_skill_ready,
		shiro_summon,
		attack_go,
		attack_okayasu,
		attack_miyoshi,
		go_skill_ready,
		go_summon,
		kasuya_skill_ready,
		kasuya_summon,
		takuya_skill_ready,
		takuya_summon,
		effect_partytime_special,
		effect_pinkrabbit_special,
		akemi_rune,
		akemi_skill,
		franky_rune,
		franky_skill,
		kuro_rune,
		kuro_skill,
		marco_rune,
		marco_skill,
		partytime_rune,
		partytime_skill,
		pierre_skill,
		pinkrabbit_rune,
		pinkrabbit_skill,
		terrace_rune,
		terrace_skill,
		whitewalker_rune,
		whitewalker_skill,
		zumaru_rune,
		zumaru_skill,
		effect_buff,
		effect_strike,
		effect_thunder,
		rune_barrier,
		slotmachine_lever,
		effect_beatup,
		effect_beethoven,
		effect_sleep,
		effect_smartphone,
		effect_snowman,
		outofindex

	}

	/// <summary>
	/// 이펙트 종류
	/// </summary>
	public enum effectSoundName
	{
		none = -1,
		btn_equip,
		btn_item_use,
		btn_main,
		btn_scout,
		door,
		level_up,
		level_up_room,
		result_level_up,
		slotmachine_lever,
		slotmachine_move,
		spaceship_start,
		slotmachine_fail,
		yeah,
		result_complete,
		result_fail,
		btn_fail,
		cha_ready,
		recruit_1_4,
		recruit_6,
		voice_title,
		get_star,
		train,
		mode_select,
		result_win,
		heal_s,
		rune_barrier,
		outofindex
	}

	/// <summary>
	/// ingame 종류
	/// </summary>
	public enum ingameSoundName
	{
		none = -1,
		gogo,
		item_attackaura,
		item_defenseaura,
		item_fireball_1,
		item_fireball_2,
		item_nuclear_1,
		item_nuclear_2,
		item_nuclear_3,
		item_stoptime,
		item_windstorm,
		warning,
		mission_complete,
		mission_fail,
		friend_summon,
		scout_1,
		scout_2,
		bonus_mission,
		outofindex
	}

	/// <summary>
	/// 사운드 타입
	/// </summary>
	public enum AudioSourceType
	{
		bgm,
		effect,
		loopEffect,
		character,
		hit,
		voice
	}
	
	/// <summary>
	/// 사운드를 정보를 관리할 class
	/// </summary>
	public class ActiveSoundInfo
	{
		/// <summary>
		/// Objects currently playing this clip; the play methods cap the list at five.
		/// </summary>
		public List<SoundObject> activeSoundObjList = new List<SoundObject>();
		/// <summary>
		/// Slot in activeSoundObjList used by the latest play; it cycles from 0 to 4 once the list
		/// is full.
		/// </summary>
		public int index = 0;
		/// <summary>
		/// RealTime.time of the latest play request, which PlaySound uses to drop repeats within
		/// 0.1 seconds.
		/// </summary>
		public float lastPlayTime;
	}

	/// <summary>
	/// Idle SoundObjects waiting for reuse; end callbacks and StopSFX fill it, and GetSoundObject
	/// drains it.
	/// </summary>
	private Queue<SoundObject> m_soundObjectPool = new Queue<SoundObject>();

	// clip 별 관리
	private Dictionary<AudioClip, ActiveSoundInfo> m_activeSoundInfo = new Dictionary<AudioClip, ActiveSoundInfo>();

	// 사운드 리소스 로딩할 때 사용할 dictionary
	Dictionary<string, AudioClip> m_sounds = new Dictionary<string, AudioClip>();

	public void init()
	{
		_init();
	}

	private void _init()
	{
		// Guards against a second run, since both Awake and the public init reach this.
		if(m_isInited == false)
		{
			m_bgmVolume = 1f;
			m_effectVolume = 1f;
			m_bgmOn = PlayerPrefsManager.IsOnMusic();
			m_effectOn = PlayerPrefsManager.IsOnSFX();
			// Only empties the clip cache; clips load lazily in _GetAudioClip.
			LoadSound();
			m_isInited = true;
		}

	}

	/// <summary>
	/// 사운드 밸류 변경
	/// </summary>
	public void ChangeVolum()
	{
		// Volumes go back to full; only the on/off switches come from player prefs.
		m_bgmVolume = 1f;
		m_effectVolume = 1f;
		m_bgmOn = PlayerPrefsManager.IsOnMusic();
		if(m_bgmOn == false)
		{
			StopBgm();
		}
		else
		{
			// Resumes the assigned clip only when music is switched back on and nothing is
			// playing.
			if(bgmSource.isPlaying == false)
			{
				PlayBgm();
			}
		}
		m_effectOn = PlayerPrefsManager.IsOnSFX();

		if(m_effectOn == false)
		{
			// Only effect sounds are stopped here; the bgm source is handled above.
			StopSFX();
		}
	}

	public void setParent(Transform parent)
	{
		transform.parent = parent;
		transform.localPosition = Vector3.zero;
	}

	public void setParent(Camera camera)
	{
		transform.parent = camera.transform;
		transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// 사운드 데이터 정리. 씬 나갈 때 호출해줘야 함.
	/// </summary>
	public void SoundClear()
	{
		// Dropping the cached clips makes _GetAudioClip load them again on the next request.
		m_sounds.Clear();
	}



	public void LoadSound()
	{
		m_sounds.Clear();
	}

	public void StopSFX()
	{
		foreach(var item in m_activeSoundInfo)
		{
			for(int i=0; i<item.Value.activeSoundObjList.Count; i++)
			{
				// Callbacks are skipped because the object is pooled right here; running them
				// would enqueue it a second time.
				item.Value.activeSoundObjList[i].StopSound(true);
				m_soundObjectPool.Enqueue(item.Value.activeSoundObjList[i]);
			}
			item.Value.activeSoundObjList.Clear();
		}
	}

	public void StopBgm()
	{
		bgmSource.Stop();
	}

	public void PlayBgm()
	{
		bgmSource.Play();
	}

	private string m_prevBgm = string.Empty;

	/// <summary>
	/// bgm 재생
	/// </summary>
	public void PlayBgm(SoundType soundType, string name, float volume = 1.0f)
	{
		// Asking for the name that is already current does nothing, so repeated calls do not
		// restart the track; the name is recorded even when music is off or the clip fails to
		// load.
		if (m_prevBgm != name)
		{
			AudioClip soundClip = _GetAudioClip(soundType, name);
			if (soundClip != null)
			{
				bgmSource.clip = soundClip;

				// With music off the clip is still assigned, so ChangeVolum can start it later
				// through PlayBgm().
				if(m_bgmOn == true)
				{
					bgmSource.volume = m_bgmVolume * volume;
					bgmSource.loop = true;
					bgmSource.pitch = 1.0f;
					bgmSource.Play();
				}
			}

			m_prevBgm = name;
		}
	}

	/// <summary>
	/// soundObject 구하기
	/// </summary>
	private SoundObject GetSoundObject()
	{
		// Reuses a pooled object when one is available; otherwise it spawns one from the prefab
		// under soundSourcePool.
		if (m_soundObjectPool.Count > 0)
		{
			return m_soundObjectPool.Dequeue();
		}
		else
		{
			GameObject prefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.None, "Sound/SoundObject");
			GameObject gameObj = Instantiate(prefab) as GameObject;
			gameObj.transform.parent = soundSourcePool.transform;
			gameObj.transform.localPosition = Vector3.zero;
			return gameObj.GetComponent<SoundObject>();
		}
	}

	/// <summary>
	/// 사운드 종료
	/// </summary>
	public void StopSound(SoundType soundType, string name)
	{
		// Stops only the object at the current slot, clamped to the end of the list, so other
		// copies of the clip keep playing; that object's end callback runs and returns it to the
		// pool.
		AudioClip soundClip = _GetAudioClip(soundType, name);
		if (soundClip != null)
		{
			if (m_activeSoundInfo.ContainsKey(soundClip) == true)
			{
				ActiveSoundInfo soundInfo = m_activeSoundInfo[soundClip];
				
				if(soundInfo.activeSoundObjList.Count > 0)
					soundInfo.activeSoundObjList[Mathf.Min(soundInfo.index, soundInfo.activeSoundObjList.Count - 1)].StopSound();
			}
		}
	}

	/// <summary>
	/// Works like PlaySound but has no 0.1 second repeat guard, so every call plays.
	/// </summary>
	public void PlayUISound(SoundType soundType, string name, bool isLoop = false)
	{
		if(m_effectOn == false)
		{
			return;
		}

		AudioClip soundClip = _GetAudioClip(soundType, name);
		if (soundClip != null)
		{
			ActiveSoundInfo soundInfo;
			if (m_activeSoundInfo.ContainsKey(soundClip) == true)
			{
				soundInfo = m_activeSoundInfo[soundClip];
			}
			else
			{
				soundInfo = new ActiveSoundInfo();
				m_activeSoundInfo.Add(soundClip, soundInfo);
			}

			// Example: with five objects and index 4, the next play moves to (4+1)%5 = 0 and
			// restarts the first object with this clip.
			if(soundInfo.activeSoundObjList.Count >= 5)
			{
				// 5개이상이면 가장 앞에 있는 사운드에 덮어씌운다.
				soundInfo.index = (soundInfo.index + 1) % 5;
			}
			else
			{
				soundInfo.activeSoundObjList.Add(GetSoundObject());
				soundInfo.index = soundInfo.activeSoundObjList.Count - 1;
			}

			soundInfo.lastPlayTime = RealTime.time;

			SoundObject soundObj = soundInfo.activeSoundObjList[soundInfo.index];
			// The callback removes the object from this clip's list and pools it; when an object
			// is reused, its callback is replaced, so the old one never runs.
			soundObj.PlaySound(soundClip,
				() =>
				{
					soundInfo.activeSoundObjList.Remove(soundObj);
					m_soundObjectPool.Enqueue(soundObj);
				}, m_effectVolume, isLoop);
		}
	}

	public void PlaySound(SoundType soundType, string name, bool isLoop = false)
	{
		if (m_effectOn == false)
		{
			return;
		}

		AudioClip soundClip = _GetAudioClip(soundType, name);
		if (soundClip != null)
		{
			ActiveSoundInfo soundInfo;
			if (m_activeSoundInfo.ContainsKey(soundClip) == true)
			{
				soundInfo = m_activeSoundInfo[soundClip];

				// 이전에 실행한 시각이 지금 실행하려는 시간보다 작다면 새로 실행할 수 없다.
				if (soundInfo.lastPlayTime + 0.1f>  RealTime.time)
				{
					return;
				}
			}
			else
			{
				soundInfo = new ActiveSoundInfo();
				m_activeSoundInfo.Add(soundClip, soundInfo);
			}



			if (soundInfo.activeSoundObjList.Count >= 5)
			{
				// 5개이상이면 가장 앞에 있는 사운드에 덮어씌운다.
				soundInfo.index = (soundInfo.index + 1) % 5;
			}
			else
			{
				soundInfo.activeSoundObjList.Add(GetSoundObject());
				soundInfo.index = soundInfo.activeSoundObjList.Count - 1;
			}

			soundInfo.lastPlayTime = RealTime.time;

			SoundObject soundObj = soundInfo.activeSoundObjList[soundInfo.index];
			soundObj.PlaySound(soundClip,
				() =>
				{
					soundInfo.activeSoundObjList.Remove(soundObj);
					m_soundObjectPool.Enqueue(soundObj);
				}, m_effectVolume, isLoop);
		}
	}


	/// <summary>
	/// AudioClip 구하기
	/// </summary>
	private AudioClip _GetAudioClip(SoundType soundType, string name)
	{
		// Example: SoundType.effect with the name btn_main gives the key effect/btn_main, which
		// serves both as the cache key and as the asset path in the Sound bundle.
		string key = string.Format("{0}/{1}", soundType.ToString(), name); // ex : bgm/ingame_basic

		AudioClip retClip = null;

		if (m_sounds.ContainsKey(key) == false)
		{
			retClip = ResourcesManager.LoadAsset<AudioClip>(AssetManager.AssetBundleType.Sound, key);

			// Failed loads are not cached, so a missing clip is looked up again on every call.
			if (retClip != null)
				m_sounds.Add(key, retClip);
		}
		else
		{
			retClip = m_sounds[key];

		}

		return retClip;
	}



	#region sound
	private bool m_isInited;      //init 했는지

	private bool m_bgmOn;         // bgm 소리 on/off 여부
	private bool m_effectOn;      // 이펙트 사운드 on/off 여부

	private float m_bgmVolume;    //bgm 소리 크기
	private float m_effectVolume; //이펙트 사운드 크기

	#endregion




}
