using UnityEngine;
using System.Collections.Generic;

// 결과 화면의 슬롯머신
public class SlotMachinePanel : MonoBehaviour
{
	public UITexture slotTexture;		// 릴 그림
	public GameObject feverObject;		// 당첨 없음 (-2) 의 피버 표시
	public float spinTime = 2.0f;		// 릴이 도는 시간
	public float spinInterval = 0.1f;	// 그림을 바꾸는 간격

	private float m_spinTimer = 0f;

	private SlotInfo[] m_slotInfos = new SlotInfo[0];
	public SlotInfo[] slotInfos { get { return m_slotInfos; } }

	// 당첨 슬롯 (SetSlotInfo / StartSlot 에서 정해짐; -2 는 아무것도 없을 때의 피버)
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

	// 릴을 돌리고, spinTime 뒤에 당첨 슬롯에서 멈춘다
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

	// 서버 결과: 당첨된 유닛 "takeUnit" 을 받고, 릴 "slots" (종류 + ID 의 slotId 열) 를 돌려준다. 없으면 null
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

	// 한 번 더 돌린다 (User.RetryResult): 새 당첨으로 다시 돌린다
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
			else
			{
				SetSlotInfo(null, -2);
			}
			StartSlot(-2);
		});
	}

	private void ShowSlot(int index)
	{
		slotTexture.mainTexture = ResourcesManager.LoadAsset<Texture>(AssetManager.AssetBundleType.None, m_slotInfos[index].imgPath);
	}
}
