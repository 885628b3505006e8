using UnityEngine;

// 結果画面: ユーザーのレベル・経験値
public class ResultUserInfo : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel expLabel;
	public UILabel goldLabel;

	public float calcTime = 1.0f;		// 加算演出の長さ

	private bool m_isCalc = false;
	public bool isCalc { get { return m_isCalc; } }

	private bool m_isComplete = false;
	public bool isComplete { get { return m_isComplete; } }

	// 結果を受け取る前のレベル
	public int prevUserLevel { get; private set; }
	public int levelUpCount { get; private set; }

	// 結果を受け取る前の経験値・ゴールド (ここから数え上げる)
	private int m_prevExp = 0;
	private int m_prevGold = 0;

	private float m_calcTimer = 0f;

	// 結果の反映前に表示する (表示した時のレベルを覚えておく)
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

	// 結果の反映後: 上がったレベルを数える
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

	// rate 0: 結果の前の値、1: 結果の値 (レベルが上がった時の経験値は 0 から)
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
