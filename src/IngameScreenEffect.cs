/*
 * Drives full-screen in-game overlays: a Spine banner whose skeleton data is swapped per effect, a
 * black board, a tinted screen layer with optional particles, and a white flash. A board is shown
 * by restoring scale one at the origin and hidden by scaling it to zero, and most are also moved
 * to y 9999. The white flash is the timed part: PlayWhiteScreenEffect stores its parameters, and
 * Update advances it each frame until StopWhiteScreenEffect ends it. PlayScreenEffect also starts
 * a one-second flash.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;

public class IngameScreenEffect : MonoBehaviour {
	public enum SpineDataAssetType {
		gogo,
		Result,
		warning,
		powerup,
		defenseup,
		bonus_mission,
		OutOfIndex
	}

	public enum ScreenEffectType {
		Snow,
		Warning,
		OutOfIndex
	}

	public enum WhiteScreenEffectType {
		FadeInFadeOut,
		FadeInDelayFadeOut
	}

	public UITexture blackBoard;
	public UITexture whiteBoard;
	public UITexture screenEffect;
	public AutoAlpaAnimte screenAlphaEffect;
	public ParticleSystem[] screenParticleEffect;
	public SpineAnimationManager spineAnimationObject;
	/// <summary>
	/// Has one slot per SpineDataAssetType value before OutOfIndex, indexed by casting the enum to
	/// int.
	/// </summary>
	private SkeletonDataAsset[] m_spineAnimationDatas = new SkeletonDataAsset[(int) SpineDataAssetType.OutOfIndex];
	private float screenEffectTimer;
	private float m_whiteEffectMaxAlpha;
	private float m_whiteEffectTime;
	private float m_whiteEffectTimer;
	private WhiteScreenEffectType m_whiteScreenEffectType;
	private bool m_isPlayWhiteScreenEffect;

	void Awake () {
		// Each asset loads from a path built from the enum name, for example powerup becomes
		// "UI/powerup/SkeletonData", so the enum names must match the resource folders.
		for(SpineDataAssetType i = SpineDataAssetType.gogo; i < SpineDataAssetType.OutOfIndex; ++i) {
			m_spineAnimationDatas[(int) i] = ResourcesManager.LoadAsset<SkeletonDataAsset>(
				AssetManager.AssetBundleType.None, string.Format("UI/{0}/SkeletonData", i.ToString()));
		}
	}

	public void ShowSpineEffect(SpineDataAssetType spineType, string skin = "default") {
		// bonus_mission and Result play no sound here. Result instead raises the black board
		// behind the banner.
		switch(spineType) {
		case SpineDataAssetType.gogo:
			SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.gogo.ToString(), false);
			break;
		case SpineDataAssetType.warning:
			SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.warning.ToString(), false);
			break;
		case SpineDataAssetType.defenseup:
			SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.item_defenseaura.ToString(), false);
			break;
		case SpineDataAssetType.powerup:
			SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.item_attackaura.ToString(), false);
			break;
		case SpineDataAssetType.Result:
			ShowBlackScreen();
			break;
		}

		spineAnimationObject.gameObject.SetActive(true);
		spineAnimationObject.skeletonAnimation.skeletonDataAsset = m_spineAnimationDatas[(int) spineType];
		spineAnimationObject.skeletonAnimation.initialSkinName = skin;
		// Rebuilds the skeleton from the data asset and skin assigned just above, before the
		// "animation" track is played.
		spineAnimationObject.skeletonAnimation.Initialize(true);
		spineAnimationObject.Play("animation", false);
	}

	public void HideResultText() {
		HideBlackScreen();
		spineAnimationObject.Stop();
		spineAnimationObject.gameObject.SetActive(false);
	}

	public void PlayScreenEffect(ScreenEffectType effectType) {
		switch(effectType) {
		case ScreenEffectType.Snow:
			screenEffect.color = new Color(56.0f/255.0f, 180.0f/255.0f, 221.0f/255.0f);
			break;
		case ScreenEffectType.Warning:
			screenEffect.color = new Color(229.0f/255.0f, 9.0f/255.0f, 9.0f/255.0f);
			break;
		}
		// The particle array is indexed by the ScreenEffectType value (Snow 0, Warning 1). A short
		// array or a null entry only skips the particles, and the colour and alpha effect still
		// play.
		if(screenParticleEffect.Length > (int) effectType && screenParticleEffect[(int) effectType] != null) {
			screenParticleEffect[(int) effectType].Play();
		}
		screenEffect.transform.localScale = Vector3.one;
		screenEffect.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		screenAlphaEffect.Play();

		// Not forced, so if a flash is already running this request is dropped and the running
		// flash continues.
		PlayWhiteScreenEffect(1.0f, 0.8f, WhiteScreenEffectType.FadeInFadeOut);
	}

	public void ShowBlackScreen() {
		blackBoard.transform.localScale = Vector3.one;
		blackBoard.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}

	public void HideBlackScreen() {
		blackBoard.transform.localScale = Vector3.zero;
		blackBoard.transform.localPosition = new Vector3(0.0f, 9999.0f, 0.0f);
	}

	void Update() {
		_UpdateWhiteScreenEffect();
	}

	void _UpdateWhiteScreenEffect() {
		if(!m_isPlayWhiteScreenEffect) return;
		m_whiteEffectTimer += Time.deltaTime;
		// Here alpha first holds progress from 0 to 1 and is then overwritten with the board's
		// opacity.
		float alpha = Mathf.Min(m_whiteEffectTimer / m_whiteEffectTime, 1.0f);
		switch(m_whiteScreenEffectType) {
		case WhiteScreenEffectType.FadeInFadeOut:
			// Example with time 1 s: at 0.2 s progress is 0.2, so the opacity is sineOut(0.5); at
			// 0.7 s it is 1 - sineOut((0.7 - 0.4) / 0.6). Both are capped at the max alpha.
			if(alpha <= 0.4f) {
				alpha = Ease.sineOut(alpha / 0.4f);
				whiteBoard.alpha = Mathf.Min(alpha, m_whiteEffectMaxAlpha);
			} else {
				alpha = 1.0f - Ease.sineOut((alpha - 0.4f) / 0.6f);
				whiteBoard.alpha = Mathf.Min(alpha, m_whiteEffectMaxAlpha);
			}
			break;
		case WhiteScreenEffectType.FadeInDelayFadeOut:
			// Fades in over the first 20%, holds the max alpha until 90%, then fades out over the
			// last 10% with sineIn.
			if(alpha <= 0.2f) {
				alpha = Ease.sineOut(alpha / 0.2f);
				whiteBoard.alpha = Mathf.Min(alpha, m_whiteEffectMaxAlpha);
			} else if(alpha <= 0.9f) {
				whiteBoard.alpha = m_whiteEffectMaxAlpha;
			} else {
				alpha = 1.0f - Ease.sineIn((alpha - 0.9f) / 0.1f);
				whiteBoard.alpha = Mathf.Min(alpha, m_whiteEffectMaxAlpha);
			}
			break;
		}

		// On the frame the timer reaches the duration, the final opacity is written and the board
		// is then scaled to zero.
		if(m_whiteEffectTimer >= m_whiteEffectTime) StopWhiteScreenEffect();
	}

	//화이트 스크린 효과
	public void PlayWhiteScreenEffect(float time, float maxAlpha = 0.8f, WhiteScreenEffectType whiteScreenEffectType = WhiteScreenEffectType.FadeInFadeOut, bool forced = false) {
		// A forced call restarts the timer with the new duration, cap and curve, even if a flash
		// is already running.
		if(m_isPlayWhiteScreenEffect && !forced) return;
		m_isPlayWhiteScreenEffect = true;
		m_whiteEffectTimer = 0.0f;
		m_whiteEffectTime = time;
		m_whiteEffectMaxAlpha = maxAlpha;
		m_whiteScreenEffectType = whiteScreenEffectType;
		// Starting at zero opacity prevents a full-white frame before Update writes the first
		// eased value.
		whiteBoard.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		whiteBoard.transform.localScale = Vector3.one;
		whiteBoard.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}

	public void StopWhiteScreenEffect() {
		m_isPlayWhiteScreenEffect = false;
		// Only the scale is reset. The next PlayWhiteScreenEffect resets the colour and the
		// position.
		whiteBoard.transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// Hides the tinted layer, every particle system and the white board. m_isPlayWhiteScreenEffect
	/// is left unchanged, so a running flash keeps writing alpha to the shrunken board until its
	/// time is up.
	/// </summary>
	public void StopScreenEffect() {
		for(int i=0;i< screenParticleEffect.Length;i++)
		{
			screenParticleEffect[i].Stop();
			screenParticleEffect[i].Clear();
			screenParticleEffect[i].IsAlive();
		}
		screenEffect.transform.localScale = Vector3.zero;
		screenEffect.transform.localPosition = new Vector3(0.0f, 9999.0f, 0.0f);
		screenAlphaEffect.Stop();
		whiteBoard.transform.localScale = Vector3.zero;
		whiteBoard.transform.localPosition = new Vector3(0.0f, 9999.0f, 0.0f);
	}

	/// <summary>
	/// Uses the FadeInFadeOut curve, driven by the screenEffectTimer field and capped by
	/// m_whiteEffectMaxAlpha. When it ends, it leaves the alpha at 0.3 and the board scaled to
	/// zero.
	/// </summary>
	IEnumerator StartScreenEffect (float time) {
		while(screenEffectTimer < time) {
			screenEffectTimer += Time.deltaTime;
			float t = Mathf.Min(screenEffectTimer / time, 1.0f);
			if(t <= 0.4f) {
				t = Ease.sineOut(t / 0.4f);
				whiteBoard.alpha = Mathf.Min(t, m_whiteEffectMaxAlpha);
			} else {
				t = 1.0f - Ease.sineOut((t - 0.4f) / 0.6f);
				whiteBoard.alpha = Mathf.Min(t, m_whiteEffectMaxAlpha);
			}
			yield return 0;
		}
		whiteBoard.alpha = 0.3f;
		whiteBoard.transform.localScale = Vector3.zero;
	}
}
