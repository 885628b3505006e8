/*
 * Holds one slot of a SpriteTable: its role, optional fixed margins, the sprite and optional frame
 * animation found on targetTransform, and the active flag, digit and width that the table writes.
 */
using UnityEngine;

public class SpriteTableItem : MonoBehaviour
{
	public enum ItemType
	{
		Number = 0,
		Comma,
		Icon,
		None
	}
	public ItemType Type;
	
	// Width Margin Using Flag
	public bool FixedMargin;
	public float LeftMargin;
	public float RightMargin;
	
	bool m_isAnimation = false;
	public bool IsAnimation
	{
		get{ return m_isAnimation; }
	}

	/// 이미지 스프라이트
	UISprite spriteImage;
	public UISprite SpriteImage
	{
		get { return spriteImage; }
		set { spriteImage = value; }
	}
	
	AutoNguiSpriteAnim spriteAnim;
	public AutoNguiSpriteAnim SpriteAnim
	{
		get { return spriteAnim; }
		set {spriteAnim = value;}
	}
	
	bool m_isActive = false;
	public bool IsActive
	{
		get { return m_isActive; }
		set { m_isActive = value; }
	}
	
	int m_singleDigit = 0;
	public int SingleDigit
	{
		get { return m_singleDigit; }
		set { m_singleDigit = value; }
	}
	
	float m_width = 0;
	public float Width
	{
		get { return m_width; }
		set { m_width = value; }
	}
	
	public Transform targetTransform;

	private bool m_isInit;

	/// <summary>
	/// The component lookup runs once, defaulting targetTransform to this object and setting
	/// IsAnimation when an AutoNguiSpriteAnim is found. Every call, however, clears IsActive and
	/// hides the object.
	/// </summary>
	public void Init()
	{
		if (m_isInit == false)
		{
			if( !targetTransform )
			{
				targetTransform = transform;
			}
			
			spriteImage = targetTransform.GetComponent<UISprite>();	
			spriteAnim = targetTransform.GetComponent<AutoNguiSpriteAnim>();
			
			if( spriteAnim )
			{
				m_isAnimation = true;
			}
			
			m_isInit = true;
		}	
		m_isActive = false;		
		
		gameObject.SetActive(false);
	}
}
