/*
 * Shared base for unit states, giving each state typed access to the FSM owner and its two
 * animation managers.
 */
using UnityEngine;
using TStateBase;

public abstract class  CState_Unit_Base : CState {

    private UnitObject m_ownerUnit;

    protected CState_Unit_Base() : base(){

    }

    protected UnitObject ownerUnit {

        get
        {
            if(m_ownerUnit == null)
            {
                // The cast runs once and is then cached, and it throws if the owner is not a
                // UnitObject; the animation properties below are read fresh on each access.
                m_ownerUnit = (UnitObject)ownerFSM.ownerObject;
            }

            return m_ownerUnit;
        }
    }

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
}
