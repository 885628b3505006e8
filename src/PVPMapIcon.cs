using UnityEngine;

// PVP 미니맵 위의 유닛 아이콘
public class PVPMapIcon : MonoBehaviour
{
	public UISprite icon;
	public Color hitColor = new Color(1f, 0f, 0f, 1f);
	public float hitTime = 0.2f;

	private Color m_defaultColor = new Color(1f, 1f, 1f, 1f);
	private float m_hitTimer = 0f;

	public bool isDead { get; private set; }

	void Awake()
	{
		if(icon != null)
		{
			m_defaultColor = icon.color;
		}
	}

	// 공격받음: 잠시 색을 바꾼다
	public void Hit()
	{
		if(isDead)
		{
			return;
		}
		m_hitTimer = hitTime;
		if(icon != null)
		{
			icon.color = hitColor;
		}
	}

	public void Die()
	{
		isDead = true;
		Hide();
	}

	public void Hide()
	{
		m_hitTimer = 0f;
		if(icon != null)
		{
			icon.color = m_defaultColor;
		}
		gameObject.SetActive(false);
	}

	void Update()
	{
		if(m_hitTimer > 0f)
		{
			m_hitTimer -= Time.deltaTime;
			if(m_hitTimer <= 0f && icon != null)
			{
				icon.color = m_defaultColor;
			}
		}
	}
}
