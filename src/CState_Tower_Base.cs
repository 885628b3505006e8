/*
 * Shared base for tower states. It gives them the FSM owner as a TowerObject, cast on first use
 * and cached, and the owner's animation manager.
 */
using UnityEngine;

public abstract class CState_Tower_Base : CState
{
    private TowerObject m_ownerTower;

    protected CState_Tower_Base()
    {
    }

    protected TowerObject ownerTower
    {
        get
        {
            if (m_ownerTower == null)
            {
                m_ownerTower = (TowerObject)(ownerFSM.ownerObject);
            }
            return m_ownerTower;
        }
    }

    protected SpineAnimationManager spineAnimationManager
    {
        get
        {
            return ownerFSM.ownerObject.modelAnimationManager;
        }
    }
}
