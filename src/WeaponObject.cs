using UnityEngine;
using System.Collections.Generic;

// 유닛/영웅/기지/미사일 포트의 무기.
// Throw 는 탄환(BulletObject)을 날려 도착할 때 주인의 Hit/SpecialHit/HitSkill 을 부르고,
// Swing/Special/Effect 는 애니메이션의 hit 이벤트로 주인이 직접 때린다.
public class WeaponObject : MonoBehaviour
{
	public enum WeaponType
	{
		Throw,
		Swing,
		Special,
		Effect,
	}

	public WeaponType weaponType = WeaponType.Swing;
	public AnimationCurve BallisticCurve = new AnimationCurve();
	public int weaponSpeed = 10;
	public EffectType hitEffectType = EffectType.None;
	public SoundManager.characterSoundName hitSoundName = SoundManager.characterSoundName.none;
	public SoundManager.characterSoundName throwSoundName = SoundManager.characterSoundName.none;

	private TObject m_owner;
	private bool m_isSpecial;
	private float m_attackAreaRange;
	private Lorneren.AttackType m_attackType;
	private BulletObject.BulletDir m_dir = BulletObject.BulletDir.Right;
	private bool m_isPause;
	private float m_timeScale = 1f;
	private List<BulletObject> m_bullets = new List<BulletObject>();

	Transform m_cachedTransform;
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

	public void init(TObject owner)
	{
		m_owner = owner;
	}

	public void SetAttackInfo(bool isSpecial, float attackAreaRange, Lorneren.AttackType attackType)
	{
		m_isSpecial = isSpecial;
		m_attackAreaRange = attackAreaRange;
		m_attackType = attackType;
	}

	public void SetDir(BulletObject.BulletDir dir)
	{
		m_dir = dir;
	}

	public void SetPause(bool pause)
	{
		m_isPause = pause;
		for (int i = 0; i < m_bullets.Count; i++)
		{
			m_bullets[i].SetPause(pause);
		}
	}

	public void SetTimeScale(float timeScale)
	{
		m_timeScale = timeScale;
		for (int i = 0; i < m_bullets.Count; i++)
		{
			m_bullets[i].SetTimeScale(timeScale);
		}
	}

	/// <summary>
	/// 날아가는 탄환이 없을 때 다음 공격을 할 수 있다.
	/// </summary>
	public bool AvailableAttack()
	{
		if (weaponType != WeaponType.Throw)
			return true;

		for (int i = 0; i < m_bullets.Count; i++)
		{
			if (m_bullets[i].isFlying)
				return false;
		}
		return true;
	}

	public void HideBullets()
	{
		for (int i = 0; i < m_bullets.Count; i++)
		{
			m_bullets[i].Hide();
		}
	}

	/// <summary>
	/// 던지기 전: 손에 든 무기를 보이고 대상 쪽을 향한다 (던지면 다시 숨는다).
	/// </summary>
	public void ShowWeapon(TObject target, EKSkillDataWrapper skill = null)
	{
		if (target != null)
		{
			ShowWeapon(target.cachedTransform.position, skill);
		}
	}

	public void ShowWeapon(Vector3 targetPosition, EKSkillDataWrapper skill)
	{
		gameObject.SetActive(true);
		SetDir(targetPosition.x < cachedTransform.position.x ? BulletObject.BulletDir.Left : BulletObject.BulletDir.Right);
	}

	public void ThrowWeapon(TObject target, EKSkillDataWrapper skill = null)
	{
		if (target == null)
			return;

		gameObject.SetActive(false);
		BulletObject bullet = _GetBullet();
		bullet.target = target;
		bullet.skill = skill;
		bullet.Fire(cachedTransform.position, target.GetCenterPosition(), BallisticCurve, weaponSpeed);
	}

	public void ThrowWeapon(Vector3 targetPosition, EKSkillDataWrapper skill)
	{
		gameObject.SetActive(false);
		BulletObject bullet = _GetBullet();
		bullet.target = null;
		bullet.skill = skill;
		bullet.Fire(cachedTransform.position, targetPosition, BallisticCurve, weaponSpeed);
	}

	/// <summary>
	/// 휘두르는 무기의 타격 위치 연출
	/// </summary>
	public void HitWeapon(TObject target, Vector3 hitPosition, EKSkillDataWrapper skill = null)
	{
		// 무기(이펙트) 모델을 타격 위치에 둔다: 타격 이펙트는 주인의 Hit 가 보인다
		gameObject.SetActive(true);
		cachedTransform.position = hitPosition;
	}

	BulletObject _GetBullet()
	{
		for (int i = 0; i < m_bullets.Count; i++)
		{
			if (!m_bullets[i].isFlying)
				return m_bullets[i];
		}

		GameObject go = new GameObject("Bullet");
		if (ObjectManager.Instance != null && ObjectManager.Instance.weapons != null)
		{
			go.transform.parent = ObjectManager.Instance.weapons;
		}
		go.transform.localScale = new Vector3(m_dir == BulletObject.BulletDir.Left ? -1 : 1, 1, 1);
		BulletObject bullet = go.AddComponent<BulletObject>();
		bullet.onArrive = _OnArrive;
		bullet.SetPause(m_isPause);
		bullet.SetTimeScale(m_timeScale);
		m_bullets.Add(bullet);
		return bullet;
	}

	void _OnArrive(BulletObject bullet)
	{
		if (m_owner == null)
			return;

		if (hitSoundName != SoundManager.characterSoundName.none && SoundManager.instance != null)
		{
			SoundManager.instance.PlaySound(SoundManager.SoundType.character, hitSoundName.ToString());
		}

		if (bullet.skill != null)
		{
			TObject target = bullet.target;
			if (target == null && ObjectManager.Instance != null)
			{
				target = ObjectManager.Instance.GetTargetUnit(m_owner, bullet.skill.targetInfo);
			}
			m_owner.HitSkill(bullet.skill, target, bullet.targetPosition);
			return;
		}

		if (bullet.target == null || !bullet.target.isLive)
			return;

		// 주인의 Hit/SpecialHit (미사일 포트는 TObject 의 것을 그대로 쓴다)
		if (m_isSpecial)
		{
			m_owner.SpecialHit(bullet.target);
		}
		else
		{
			m_owner.Hit(bullet.target);
		}
	}
}
