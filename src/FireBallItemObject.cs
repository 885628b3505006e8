/*
 * Runs a fire-ball item as a timed sequence. When shown, it enables its Spine animation and starts
 * three coroutines that each wait from the moment of showing: sound, particles and the one-shot
 * animation at 0.3 s, area damage at 0.5 s, and hiding at 1.5 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FireBallItemObject : ItemObject {
	public ParticleSystem particleObj;
	public Spine.Unity.SkeletonAnimation spineAnimation;

    public override void ShowItem(Vector3 position) {
        base.ShowItem(position);
		spineAnimation.enabled = true;
		StartCoroutine(delayAnimation(0.3f));
        StartCoroutine(delayDamage(0.5f));
        StartCoroutine(delayHide(1.5f));
    }
	/// <summary>
	/// Both overloads use the same timings, so a targeted fire ball and a positional one behave the
	/// same after the base class stores the position.
	/// </summary>
	public override void ShowItem(TObject target, Vector3 position)
	{
		base.ShowItem (target, position);
		spineAnimation.enabled = true;
		StartCoroutine(delayAnimation(0.3f));
		StartCoroutine(delayDamage(0.5f));
		StartCoroutine(delayHide(1.5f));
	}
	IEnumerator delayAnimation(float time) {
		yield return new WaitForSeconds(time);
		SoundManager.instance.PlaySound (SoundManager.SoundType.ingame, SoundManager.ingameSoundName.item_fireball_2.ToString (), false);
		particleObj.Play();
		spineAnimation.state.SetAnimation(0, "animation", false);
	}

	public override void Attack () {
		List<TObject> targetList = ObjectManager.Instance.GetAreaInUnits(targetType, range, m_targetPosition.x);
		for(int i=0;i<targetList.Count;i++) {
			// The bonus grows with level up to 30. For example, damage 100 at level 10 gives 100 +
			// 130 = 230, and at level 45 it gives 100 + 13 * 30 = 490.
			targetList[i].OnDamage(Mathf.RoundToInt(damage + 13 * Mathf.Min(User.myInfo.level, 30)), isPowful); //아이템은 데미지계산 다시
		}
	}

    /// <summary>
    /// delayHide calls this at 1.5 s. The base class parks the object at y 9999, and here the
    /// animation is switched off and the particles are stopped and cleared.
    /// </summary>
    public override void HideItem() {
        base.HideItem();
		spineAnimation.enabled = false;
		particleObj.Stop();
		particleObj.Clear();
		particleObj.IsAlive();
    }
}
