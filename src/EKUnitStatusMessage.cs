using UnityEngine;

// 유닛 머리 위의 상태이상 메시지
public class EKUnitStatusMessage : MonoBehaviour
{
	private UnitObject m_owner;

	public void init(UnitObject owner)
	{
		m_owner = owner;
	}
}
