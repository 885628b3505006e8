using UnityEngine;

// 숫자 텍스처로 수치를 표시하는 라벨
// 자릿수별 렌더러의 텍스처 오프셋을 offsets[숫자] 로 한다 (offsets 는 0～9 의 위치)
public class UINumberLabel : MonoBehaviour
{
	public Renderer[] digitRenderers;	// 왼쪽부터 순서대로의 자릿수
	public Vector2[] offsets;

	private int m_value;
	public int value
	{
		get { return m_value; }
	}

	private float m_alpha = 1f;
	public float alpha
	{
		get { return m_alpha; }
	}

	public void SetValue(int value)
	{
		m_value = value;

		string text = Mathf.Abs(value).ToString();
		if(digitRenderers == null)
		{
			return;
		}
		for(int i = 0; i < digitRenderers.Length; i++)
		{
			if(digitRenderers[i] == null)
			{
				continue;
			}
			if(i < text.Length)
			{
				digitRenderers[i].gameObject.SetActive(true);
				int digit = text[i] - '0';
				if(offsets != null && digit < offsets.Length)
				{
					digitRenderers[i].material.mainTextureOffset = offsets[digit];
				}
			}
			else
			{
				digitRenderers[i].gameObject.SetActive(false);
			}
		}
	}

	public void SetAlpha(float alpha)
	{
		m_alpha = alpha;

		if(digitRenderers == null)
		{
			return;
		}
		for(int i = 0; i < digitRenderers.Length; i++)
		{
			if(digitRenderers[i] != null)
			{
				Color color = digitRenderers[i].material.color;
				color.a = alpha;
				digitRenderers[i].material.color = color;
			}
		}
	}
}
