/*
 * Shows a damage number on an EffectObject. StartDamageEffect picks the enemy or player offset
 * table for the number label, sets the value and plays the "damageShow" animation;
 * DamageAnimationEnd then hides the effect. The label's alpha is set to zero both when the object
 * is shown and when it is hidden.
 */
using UnityEngine;

public class DamageEffect : EffectObject
{
    public UINumberLabel damageLabel;
    /// <summary>
    /// Ten offsets that StartDamageEffect hands to damageLabel.offsets when the damage belongs to
    /// an enemy.
    /// </summary>
    public Vector2[] enemyOffset = { new Vector2(0, 0.75f), 
                                     new Vector2(0.21875f, 0.75f),
                                     new Vector2(0.4375f, 0.75f),
                                     new Vector2(0.65625f, 0.75f),
                                     new Vector2(0, 0.5f), 
                                     new Vector2(0.21875f, 0.5f),
                                     new Vector2(0.4375f, 0.5f),
                                     new Vector2(0.65625f, 0.5f)  ,
                                     new Vector2(0, 0.25f), 
                                     new Vector2(0.21875f, 0.25f)};
    /// <summary>
    /// Used as damageLabel.offsets for non-enemy damage; it holds the same ten values as
    /// enemyOffset.
    /// </summary>
    public Vector2[] playerOffset = { new Vector2(0, 0.75f),
                                     new Vector2(0.21875f, 0.75f),
                                     new Vector2(0.4375f, 0.75f),
                                     new Vector2(0.65625f, 0.75f),
                                     new Vector2(0, 0.5f), 
                                     new Vector2(0.21875f, 0.5f),
                                     new Vector2(0.4375f, 0.5f),
                                     new Vector2(0.65625f, 0.5f)  ,
                                     new Vector2(0, 0.25f), 
                                     new Vector2(0.21875f, 0.25f)};

    public override void ShowObject(endEventListner eventTrigger = null)
    {
        base.ShowObject(eventTrigger);
        // The label starts invisible after the base show. It only takes part once
        // StartDamageEffect plays the animation.
        damageLabel.SetAlpha(0.0f);
    }

    public void StartDamageEffect(int damage, bool isEnemy = false)
    {
        // The table is assigned before SetValue, so the new value is laid out with the offsets for
        // this side.
        damageLabel.offsets = (isEnemy == true) ? enemyOffset : playerOffset;
        damageLabel.SetValue(damage);
        GetComponent<Animation>().Play("damageShow");
    }

    public override void HideObject()
    {
        // Returns early when the effect is not shown, so hiding twice does not touch the label or
        // call the base hide again.
        if (this.m_isShow == false)
            return;

        damageLabel.SetAlpha(0.0f);
        base.HideObject();
    }

    public void DamageAnimationEnd()
    {
        // Goes through HideObject, so this does nothing if the effect is already hidden.
        HideObject();
    }
}
