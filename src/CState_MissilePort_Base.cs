/*
 * A base class for missile port states. It casts the FSM owner to MissilePort and its tower on
 * first use and caches both, so an owner of any other type throws InvalidCastException. It also
 * exposes the owner's animation manager.
 */
using UnityEngine;

public abstract class CState_MissilePort_Base : CState
{
	private MissilePort m_ownerMissilePort;

	private TowerObject m_ownerTower;
	
	protected CState_MissilePort_Base()
	{
	}
	
	protected MissilePort ownerMissilePort
	{
		get 
		{
			if( m_ownerMissilePort == null )
			{
				m_ownerMissilePort = (MissilePort)ownerFSM.ownerObject;		
			}
			
			return m_ownerMissilePort;
		}
	}
	
	protected TowerObject ownerTower
	{
		get 
		{
			if( m_ownerTower == null )
			{
				m_ownerTower = ownerMissilePort.ownerTower;	
			}
			
			return m_ownerTower;
		}
	}
	
	protected SpineAnimationManager modelAnimationManager
	{
		get
		{
			return ownerFSM.ownerObject.modelAnimationManager;
		}
	}
}
