using UnityEngine;

// 結果画面: ユーザーのレベル・経験値
public class ResultUserInfo : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel expLabel;

	public float calcTime = 1.0f;		// 加算演出の長さ

	private bool m_isCalc = false;
	public bool isCalc { get { return m_isCalc; } }

	private bool m_isComplete = false;
	public bool isComplete { get { return m_isComplete; } }

	// 結果を受け取る前のレベル
	public int prevUserLevel { get; private set; }
	public int levelUpCount { get; private set; }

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

		SetLabels();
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
		}
	}

	private void Complete()
	{
		m_isComplete = true;
		SetLabels();
	}

	private void SetLabels()
	{
		if(User.myInfo == null)
		{
			return;
		}
		if(nameLabel != null)
		{
			nameLabel.text = User.myInfo.fullname;
		}
		if(levelLabel != null)
		{
			levelLabel.text = User.myInfo.level.ToString();
		}
		if(expLabel != null)
		{
			expLabel.text = User.myInfo.exp.ToString();
		}
	}
}
