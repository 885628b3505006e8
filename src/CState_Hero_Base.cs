/*
 * Shared base for hero states. It exposes the owning object's main and sub Spine animation
 * managers and caches the owner cast to HeroObject on first access.
 */
using UnityEngine;


public abstract class CState_Hero_Base : CState 
{
    HeroObject m_ownerHero;

	protected SpineAnimationManager modelAnimationManager
	{
		get
		{
			return ownerFSM.ownerObject.modelAnimationManager;
		}
	}

    protected SpineAnimationManager subModelAnimationManager
    {
        get
        {
            return ownerFSM.ownerObject.subModelAnimationManager;
        }
    }

    protected CState_Hero_Base() : base()     {    }

    protected HeroObject ownerHero
    {
        get
        {
            // The constructors do not set ownerFSM, so the cast waits until first use. After that
            // the cached hero is returned even if ownerFSM changes.
            if (m_ownerHero == null)
            {
                m_ownerHero = (HeroObject)ownerFSM.ownerObject;
            }

            return m_ownerHero;
        }
    }

    public virtual void EquipWeapon(int weaponNumber)
    {
        ownerHero.SetCurrentWeapon(weaponNumber);
    }
}
