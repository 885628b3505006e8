using UnityEngine;

// 結果画面のスロットマシン
public class SlotMachinePanel : MonoBehaviour
{
	private SlotInfo[] m_slotInfos = new SlotInfo[0];
	public SlotInfo[] slotInfos { get { return m_slotInfos; } }

	// 当たりのスロット (SetSlotInfo / StartSlot で決まる; -2 は何もない時のフィーバー)
	public int targetSlot { get; private set; }

	public bool isSpin { get; private set; }

	public void SetSlotInfo(SlotInfo[] slotInfos, int targetSlot)
	{
		m_slotInfos = slotInfos != null ? slotInfos : new SlotInfo[0];
		this.targetSlot = targetSlot;
	}

	public void ShowUI()
	{
		gameObject.SetActive(true);
	}

	public void HideUI()
	{
		gameObject.SetActive(false);
		isSpin = false;
	}

	public void StartSlot(int targetSlot)
	{
		if(m_slotInfos.Length == 0)
		{
			this.targetSlot = targetSlot;
		}
		isSpin = true;

		// TODO [lobby]: リールの回転演出と当たり (targetSlot) の表示
	}
}
