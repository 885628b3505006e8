using UnityEngine;

// 결과 화면: 유저 레벨·경험치
public class ResultUserInfo : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel expLabel;
	public UILabel goldLabel;

	public float calcTime = 1.0f;		// 가산 연출 길이

	private bool m_isCalc = false;
	public bool isCalc { get { return m_isCalc; } }

	private bool m_isComplete = false;
	public bool isComplete { get { return m_isComplete; } }

	// 결과를 받기 전의 레벨
	public int prevUserLevel { get; private set; }
	public int levelUpCount { get; private set; }

	// 결과를 받기 전의 경험치·골드 (여기서부터 세어 올린다)
	private int m_prevExp = 0;
	private int m_prevGold = 0;

	private float m_calcTimer = 0f;

	// 결과 반영 전에 표시한다 (표시했을 때의 레벨을 기억해 둔다)
	public void ShowUI()
	{
		gameObject.SetActive(true);

		m_isCalc = false;
		m_isComplete = false;
		m_calcTimer = 0f;
		levelUpCount = 0;
		prevUserLevel = User.myInfo != null ? User.myInfo.level : 0;
		m_prevExp = User.myInfo != null ? User.myInfo.exp : 0;
		m_prevGold = User.myInfo != null ? User.myInfo.wealth.gold : 0;

		SetLabels(0f);
	}

	// 결과 반영 후: 오른 레벨을 센다
	public void Calc()
	{
		if(m_isCalc == false)
		{
			if(User.myInfo != null)
			{
				levelUpCount = Mathf.Max(0, User.myInfo.level - prevUserLevel);
			}
			m_isCalc = true;
			m_isComplete = false;
			m_calcTimer = 0f;
		}
	}

	public void Skip()
	{
		if(m_isCalc == false)
		{
			Calc();
		}
		Complete();
	}

	void Update()
	{
		if(m_isCalc && !m_isComplete)
		{
			m_calcTimer += Time.deltaTime;
			if(m_calcTimer >= calcTime)
			{
				Complete();
			}
			else
			{
				SetLabels(m_calcTimer / calcTime);
			}
		}
	}

	private void Complete()
	{
		m_isComplete = true;
		SetLabels(1f);
	}

	// rate 0: 결과 전의 값, 1: 결과 값 (레벨이 올랐을 때 경험치는 0 부터)
	private void SetLabels(float rate)
	{
		if(User.myInfo == null)
		{
			return;
		}
		if(nameLabel != null)
		{
			nameLabel.text = User.myInfo.fullname;
		}
		if(!m_isCalc)
		{
			rate = 0f;
		}
		if(levelLabel != null)
		{
			levelLabel.text = (rate < 1f ? prevUserLevel : User.myInfo.level).ToString();
		}
		if(expLabel != null)
		{
			int fromExp = levelUpCount > 0 ? 0 : m_prevExp;
			expLabel.text = Mathf.RoundToInt(Mathf.Lerp(fromExp, User.myInfo.exp, rate)).ToString();
		}
		if(goldLabel != null)
		{
			goldLabel.text = Mathf.RoundToInt(Mathf.Lerp(m_prevGold, User.myInfo.wealth.gold, rate)).ToString();
		}
	}
}
