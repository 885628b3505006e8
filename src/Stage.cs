/*
 * Keeps a player's stage progress: the last cleared stage, the stage to play next, the stage
 * focused on the world map, and per-stage scores, with the ids and scores held in CSecureVar
 * wrappers. Init and Update read these from JSON, and both derive the stage to play from the
 * cleared id: the next stage if StageTable has it, otherwise the cleared stage itself, and never
 * below 1. The static helpers decide lock and validity from User.myInfo.stage, the StageTable
 * entries and the first active event of a type. The map's chosen StageData is static, so it is
 * shared by every instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stage : Entity {
	/// <summary>
	/// Shared by all instances and written only through SelectStage(StageData).
	/// </summary>
	static StageData m_selectStageData;

	protected CytaVan.CSecureVar<int> se_clearStageId = new CytaVan.CSecureVar<int>();
	protected CytaVan.CSecureVar<int> se_currentStageId = new CytaVan.CSecureVar<int>();
    protected CytaVan.CSecureVar<int> se_currentWorldStageId = new CytaVan.CSecureVar<int>();

	/// <summary>1 ~ 10단계 스테이지 최대 넘버 값</summary>
	protected List<CytaVan.CSecureVar<int>> m_stageScores = new List<CytaVan.CSecureVar<int>>();

	public Stage(JSONObject data = null) : base(null)
	{
		// Starts at 1 so currentStageData has a key to look up before any data arrives; Init
		// replaces it.
		currentStageId = 1;

		if(data != null)
			Init(data);
	}

	/// <summary>클리어한 스테이지 Id 저장됨</summary>
	public int clearStageId
	{
		get { return se_clearStageId.Get(); }
		protected set { se_clearStageId.Set(value); }
	}

	/// <summary>
	/// 현재 플레이할 스테이지 Id
	/// </summary>
	public int currentStageId
	{
		get { return se_currentStageId.Get(); }
		protected set { se_currentStageId.Set(value); }
	}

    /// <summary>
    /// 진행 가능한 마지막 스테이지 Id
    /// </summary>
    public int currentWorldStageId
    {
        get { return se_currentWorldStageId.Get(); }
        protected set { se_currentWorldStageId.Set(value); }
    }

	/// <summary>
	/// 1 ~ 10단계 스테이지 최대 넘버 값
	/// </summary>
	public List<CytaVan.CSecureVar<int>> stageScores
	{
		get { return m_stageScores; }
		protected set { m_stageScores = value; }
	}

	int m_prevClearStageId = -1;

	List<int> m_gmSuccessStageIds = new List<int> ();

	public int prevClearStageId
	{
		get { return m_prevClearStageId; }
		set { m_prevClearStageId = value; }
	}

	public List<int> gmSuccessStageIds
	{
		get { return m_gmSuccessStageIds; }
		set { m_gmSuccessStageIds = value; }
	}

	/// <summary>
	/// 특정 스테이지에 대한 점수를 얻음
	/// </summary>
	public int GetScore(int stageId)
	{
		// Stage ids start at 1 and the list starts at 0, so stage 3 reads index 2; any id outside
		// the list, including 0, gives 0.
		stageId -= 1;

		if(stageId >= 0 && stageId < m_stageScores.Count)
			return m_stageScores[stageId].Get();

		return 0;
	}

	/// <summary>
	/// 획득한 전체 스타 점수
	/// </summary>
	public int GetStarScore()
	{
		int score = 0;
		for(int i = 0; i < m_stageScores.Count; ++i)
			score += m_stageScores[i].Get();

		return score;
	}

	public bool isMaxRound
	{
		get
		{
			// Round entries start at key 2001; with clearRound 4 this checks 2005, and a missing
			// key means no further round. A clearRound of -1 always gives false.
			return User.myInfo.clearRound != -1 && !StageTable.stageDataList.ContainsKey(User.myInfo.clearRound + 2001);
		}
	}

	public StageData currentEFCStageData
	{
		get
		{
			// Falls back to the first round entry when there is no entry for the next round.
			if(StageTable.stageDataList.ContainsKey(User.myInfo.clearRound + 2001))
				return StageTable.stageDataList[User.myInfo.clearRound + 2001];
			return StageTable.stageDataList[2001];
		}
	}

	/// <summary>
	/// 현재 진행하는 월드맵 StageData
	/// </summary>
	public StageData currentWorldMapStageData
	{
		get
		{
			if(StageTable.stageDataList.ContainsKey(currentWorldStageId))
				return StageTable.stageDataList[currentWorldStageId];

			return StageTable.stageDataList[1];
		}
	}
	/// <summary>
	/// 현재 플레이할 스테이지 StageData
	/// </summary>
	public StageData currentStageData
	{
		get
		{
			if(StageTable.stageDataList.ContainsKey(currentStageId))
				return StageTable.stageDataList[currentStageId];

			return StageTable.stageDataList[1];
		}
	}

	/// <summary>
	/// stageId의 스테이지에 들어갈 수 있는지
	/// </summary>
    public static bool isOpenStage(int stageId)
    {
        return (StageTable.stageDataList.ContainsKey(stageId));
    }

	/// <summary>
	/// stageId의 스테이지가 lock 상태인지
	/// </summary>
	public static bool isLock(int stageId, User.FriendInfo user = null)
	{
		// Ids above 1000 are event stages: without a user they are never locked; with one, the
		// stage is open only when the player's first bonusStage event is running and lists this
		// id.
		if(stageId > 1000)
		{
			if(user != null)
			{
				List<EventData> eventStageEventData = User.myInfo.GetEventData(EventData.EventType.bonusStage);

				return !(eventStageEventData.Count > 0 && eventStageEventData[0].isOnEvent() && eventStageEventData[0].datas.Contains(stageId));
			}
			return false;
		}

		// With clearStageId 5, stages up to 6 are open and 7 onward are locked.
		if(stageId <= User.myInfo.stage.clearStageId + 1) // 클리어 스테이지 Id + 1 보다 높으면 Lock걸려 있음 같거나 낮으면 Lock 풀려 있음
			return false;

		return true;
	}

	/// <summary>
	/// 맵에서 선택한 스테이지
	/// </summary>
	public static StageData selectStageData
	{
		get { return m_selectStageData; }
		private set { m_selectStageData = value;}
	}

	/// <summary>
	/// 맵에서 선택한 스테이지
	/// </summary>
	public static void SelectStage(StageData selectStage)
	{
		selectStageData = selectStage;
	}

	/// <summary>
	/// Stage Data 구축
	/// </summary>
	public override void Init (JSONObject data)
	{
		// A negative or missing value becomes 0.
		clearStageId = Mathf.Max(data.GetInt("clearStageId", 0), 0);

		if(data.Get("gmSuccessStageIds") != null)
		{
			m_gmSuccessStageIds = data.GetIntList ("gmSuccessStageIds");
		}

		if(data.Get("stageScores") != null)
		{
			List<int> values = data.GetIntList("stageScores");

			// The list is rebuilt, with a new wrapper for each received score, in the order
			// received.
			stageScores.Clear();

			for(int i = 0; i < values.Count; ++i)
			{
				stageScores.Add(new CytaVan.CSecureVar<int>()); 
				stageScores[i].Set(values[i]);
			}
		}

		// With clearStageId 10, play moves to 11 if the table has it, else stays on 10; with 0, it
		// goes to 1 either way.
		if(StageTable.stageDataList.ContainsKey(clearStageId + 1))
			currentStageId = Mathf.Max(1, clearStageId + 1);
		else
			currentStageId = Mathf.Max(1, clearStageId);

		currentWorldStageId = currentStageId;

		// Only the first load copies the cleared id; after that prevClearStageId changes only
		// through its setter.
		if(prevClearStageId == -1) // 전 데이터가 없으면 동기화
			prevClearStageId = clearStageId;
	}

	public override void Update (JSONObject data)
	{
		if(data.Get("clearStageId") != null)
		{
			clearStageId = Mathf.Max(data.GetInt("clearStageId"), 0);

			// The stage to play is recomputed only when the cleared id differs from the stored
			// previous one, so a repeat of the same value leaves the current choice alone.
			if(prevClearStageId != clearStageId)
			{
				if(StageTable.stageDataList.ContainsKey(clearStageId + 1))
					currentStageId = Mathf.Max(1, clearStageId + 1);
				else
					currentStageId = Mathf.Max(1, clearStageId);
			}
		}

		if(data.Get("stageScores") != null)
		{
			List<int> values = data.GetIntList("stageScores");

			stageScores.Clear();

			for(int i = 0; i < values.Count; ++i)
			{
				stageScores.Add(new CytaVan.CSecureVar<int>()); 
				stageScores[i].Set(values[i]);
			}
		}

        // Runs on every Update, so any world-map choice from SelectWorldMapStage is replaced by
        // the stage to play.
        currentWorldStageId = currentStageId;

		if(data.Get("gmSuccessStageIds") != null)
		{
			m_gmSuccessStageIds = data.GetIntList ("gmSuccessStageIds");
		}

		if(prevClearStageId == -1) // 전 데이터가 없으면 동기화
			prevClearStageId = clearStageId;
	}

	public static bool ValidStage(int stageId, User.FriendInfo user)
	{
		EventData bonusStageEventData = null;
		EventData extraStageEventData = null;

		List<EventData> bonusStageList = User.myInfo.GetEventData(EventData.EventType.bonusStage);
		List<EventData> extraStageList = User.myInfo.GetEventData(EventData.EventType.extraStage);

		if(bonusStageList.Count > 0 && bonusStageList[0].isOnEvent())
			bonusStageEventData = bonusStageList[0];

		if(extraStageList.Count > 0 && extraStageList[0].isOnEvent())
			extraStageEventData = extraStageList[0];

		// The bonus event is tried first; the extra event counts only if the bonus check fails.
		return (ValidStage(stageId, bonusStageEventData) || ValidStage(stageId, extraStageEventData)); // 보너스 스테이지 또는 특별 에디션 스테이지 선택 (보너스 스테이지 우선)
	}

	public static bool ValidStage(int stageId, EventData eventData)
	{
		if(!StageTable.stageDataList.ContainsKey(stageId)) // 스테이지 정보 없음
			return false;
		// Ids from 1001 to 2000 need a running event that lists them; ids above 2000 only need a
		// table entry.
		if(stageId > 1000 && stageId <= 2000)
		{
			if(eventData == null || !eventData.isOnEvent() || !eventData.datas.Contains(stageId)) // 이벤트 기간 아님, 혹은 이벤트 보너스, EFC 로드뷰에 해당하는 스테이지가 아님
				return false;
		}
		// Same unlock rule as isLock: no world stage beyond the one after the last cleared.
		if(stageId < 1000 && stageId > User.myInfo.stage.clearStageId + 1) // 월드 스테이지 방어 처리
			return false;
		return true;
	}

    public void SelectWorldMapStage(int stageId)
    {
        if (StageTable.stageDataList.ContainsKey(stageId))
        {
            // A locked stage still becomes the world-map focus, but the stage to play stays as it
            // was.
            if (false == Stage.isLock(stageId))
            {
                currentStageId = stageId;
            }

            currentWorldStageId = stageId;
        }
    }

	public static void SelectStage(int id, JSON.CallbackJSON callback)
	{
	}
}
