using UnityEngine;

// 結果画面のスロットマシン
public class SlotMachinePanel : MonoBehaviour
{
	public UITexture slotTexture;		// リールの絵
	public GameObject feverObject;		// 当たりなし (-2) のフィーバー表示
	public float spinTime = 2.0f;		// リールが回る時間
	public float spinInterval = 0.1f;	// 絵を切り替える間隔

	private float m_spinTimer = 0f;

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
		m_spinTimer = 0f;
		feverObject.SetActive(false);
	}

	// リールを回し、spinTime の後に当たりのスロットで止める
	void Update()
	{
		if(!isSpin)
		{
			return;
		}
		m_spinTimer += Time.deltaTime;
		if(m_spinTimer < spinTime)
		{
			if(m_slotInfos.Length > 0)
			{
				ShowSlot(Mathf.FloorToInt(m_spinTimer / spinInterval) % m_slotInfos.Length);
			}
			return;
		}

		isSpin = false;
		if(targetSlot >= 0 && targetSlot < m_slotInfos.Length)
		{
			ShowSlot(targetSlot);
		}
		else
		{
			feverObject.SetActive(true);
		}
	}

	private void ShowSlot(int index)
	{
		slotTexture.mainTexture = ResourcesManager.LoadAsset<Texture>(AssetManager.AssetBundleType.None, m_slotInfos[index].imgPath);
	}
}
