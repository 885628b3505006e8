/*
 * Drives one tower's attack marker. It finds opposing units near the marker's x position. It shows
 * or parks the marker, hit and spike Spine animations and two particle effects, and pauses the
 * marker and hit animations together. SetTower must run before AvailableAttack, because that
 * method reads the owner's rider. The Spine hide methods park objects at x 9999 rather than
 * deactivating them, and ResetData calls all four hide methods and clears the found units.
 */
using Spine.Unity;
using UnityEngine;
using System.Collections.Generic;

public class TargetArea : MonoBehaviour
{
	/// <summary>
	/// Filled on first read of cachedTransform and reused after that.
	/// </summary>
	Transform m_cachedTransform;

	public Transform targetSkeletonTransform;
	public SpineAnimationManager targetObjectAnimation;
	public SkeletonAnimation targetSkeleton;

	public SkeletonAnimation hitSkeleton;
	public SpineAnimationManager hitAnimation;

	public SkeletonAnimation spikeSkeleton;
	public SpineAnimationManager spikeAnimation;

	public ParticleSystem bubleHitEffect;
	public ParticleSystem burnAttackEffect;

	TowerObject m_ownerTower;

	/// <summary>
	/// AvailableAttack replaces this list rather than refilling it, so a list taken earlier from
	/// targetUnits keeps the old units.
	/// </summary>
	List<TObject> m_targetunits = new List<TObject>();

	public List<TObject> targetUnits { get { return m_targetunits; } }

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

	public TowerObject ownerTower { get { return m_ownerTower; } }

	bool m_isPause = false;

	/// <summary>
	/// Returns false when the tower has no rider. Otherwise it queries the camp opposite the
	/// rider's: an Enemy rider searches Player units, and any other camp searches Enemy units.
	/// </summary>
	public bool AvailableAttack()
	{
		if (ownerTower.rider == null)
			return false;

		TObject.CampType campType = TObject.CampType.Enemy;
		if (ownerTower.rider.currentCamp == TObject.CampType.Enemy)
			campType = TObject.CampType.Player;

		m_targetunits = ObjectManager.Instance.GetAreaInUnits(campType, 1.9f, targetSkeletonTransform.position.x);

		return (targetUnits.Count > 0);
	}

	/// <summary>
	/// Enemy mirrors the marker on x and picks the "red" skin, and Player keeps unit scale with the
	/// "blue" skin. Any other camp value leaves the model unchanged.
	/// </summary>
	public void SetCampModel(TObject.CampType campType)
	{
		switch (campType)
		{
			case TObject.CampType.Enemy:
				targetObjectAnimation.transform.localScale = new Vector3(-1, 1, 1);
				targetSkeleton.skeleton.SetSkin("red");
				burnAttackEffect.transform.localRotation = Quaternion.Euler(new Vector3(20, 90, 0));
				break;
			case TObject.CampType.Player:
				targetObjectAnimation.transform.localScale = new Vector3(1, 1, 1);
				targetSkeleton.skeleton.SetSkin("blue");
				burnAttackEffect.transform.localRotation = Quaternion.Euler(new Vector3(20, 90, 0));
				break;
		}
	}

	void Awake()
	{
		_Inited();
	}

	void _Inited()
	{
		gameObject.layer = LayerMask.NameToLayer("Bullet");
	}

	public void SetTower(TowerObject ownerTower)
	{
		m_ownerTower = ownerTower;
	}

	public void ResetData()
	{
		m_isPause = false;
		targetUnits.Clear();
		HideTargetArea();
		HideHitEffect();
		HideBubbleHitEffect();
		HideBurnAttackEffect();
	}

	public void SetPause(bool pause)
	{
		// Acts only on a change of state, so repeated calls don't restart the animations. The
		// spike animation is not touched here.
		if (m_isPause != pause)
		{
			if (pause == true)
			{
				targetObjectAnimation.Pause();
				hitAnimation.Pause();
			}
			else
			{
				targetObjectAnimation.Play(1f);
				hitAnimation.Play(1f);
			}
			m_isPause = pause;
		}
	}

	public void ShowTargetArea()
	{
		targetObjectAnimation.transform.localPosition = new Vector3(0, 0, -30);
		targetObjectAnimation.CrossFadeAuto("animation", true, 1f, 0);
	}

	public void HideTargetArea()
	{
		// Parks the marker at world x 9999 instead of disabling it, and drops the found units so a
		// hidden marker holds no stale targets.
		targetObjectAnimation.transform.position = new Vector3(9999, 0, 0);
		targetObjectAnimation.Stop();
		targetUnits.Clear();
	}

	public void ShowHitEffect()
	{
		hitSkeleton.transform.localPosition = new Vector3(0, 0.1f, -240);
		spikeAnimation.transform.localPosition = new Vector3(0, 0.1f, -31);
		hitAnimation.CrossFadeAuto("animation", true, 1f, 0);
		spikeAnimation.CrossFadeAuto("animation", true, 1f, 0);
	}

	public void HideHitEffect()
	{
		// Both objects are moved aside, but their animations are not stopped, unlike in
		// HideTargetArea.
		hitSkeleton.transform.localPosition = new Vector3(9999, 0, 0);
		spikeAnimation.transform.localPosition = new Vector3(9999, 0, 0);
	}

	public void ShowBubbleHitEffect()
	{
		bubleHitEffect.Play();
	}

	public void HideBubbleHitEffect()
	{
		bubleHitEffect.Stop();
		// Clear removes particles still alive after Stop, so the effect vanishes at once and a
		// later Play starts empty.
		bubleHitEffect.Clear();
		bubleHitEffect.IsAlive();
	}

	public void ShowBurnAttackEffect()
	{
		burnAttackEffect.Play();
	}

	public void HideBurnAttackEffect()
	{
		burnAttackEffect.Stop();
		burnAttackEffect.Clear();
		burnAttackEffect.IsAlive();
	}
}
