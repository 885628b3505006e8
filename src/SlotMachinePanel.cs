using UnityEngine;
using System.Collections.Generic;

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

	// サーバーの結果: 当たったユニット "takeUnit" を受け取り、リール "slots" (種類 + ID の slotId の列) を返す。無ければ null
	public static List<SlotInfo> TakeResult(JSONObject data)
	{
		if(data.Get("takeUnit") != null)
		{
			User.myInfo.TakeUnit(data.GetJSONObject("takeUnit"));
		}
		if(data.Get("slots") == null)
		{
			return null;
		}
		List<SlotInfo> slots = new List<SlotInfo>();
		foreach(int slotId in data.GetIntList("slots"))
		{
			slots.Add(new SlotInfo((SlotInfo.SlotType)(slotId / 100000 * 100000), slotId % 100000));
		}
		return slots;
	}

	// もう一度回す (User.RetryResult): 新しい当たりで回し直す
	public void OnClickRetry()
	{
		if(isSpin)
		{
			return;
		}
		User.RetryResult((HttpManager.HttpStatus status, JSONObject data) => {
			if(status != HttpManager.HttpStatus.Ok || !data.GetBoolean("success"))
			{
				return;
			}
			List<SlotInfo> slots = TakeResult(data);
			if(slots != null)
			{
				SetSlotInfo(slots.ToArray(), data.GetInt("targetSlot", -2));
			}
			StartSlot(-2);
		});
	}

	private void ShowSlot(int index)
	{
		slotTexture.mainTexture = ResourcesManager.LoadAsset<Texture>(AssetManager.AssetBundleType.None, m_slotInfos[index].imgPath);
	}
}
