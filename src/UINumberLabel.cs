using UnityEngine;

// 数字テクスチャで数値を表示するラベル
// 桁ごとのレンダラーのテクスチャオフセットを offsets[数字] にする (offsets は 0～9 の位置)
public class UINumberLabel : MonoBehaviour
{
	public Renderer[] digitRenderers;	// 左から順の桁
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
