/*
 * Shows one shared connection-error popup with a message, an OK or retry button and an optional
 * cancel button. The static Show methods get or create the instance, fill in the text and
 * callbacks, then call init to reset the animation and lay out the buttons. Update scales and
 * fades the popup in, then out after a button press, destroys it and runs the callback for the
 * button pressed. Calling Show while the popup is open reuses it and replaces its callbacks.
 */
using UnityEngine;

public class ConnectErrorPopup : MonoBehaviour
{
	private bool m_showAnim = false;	
	public float m_showAnimTime = 0.3f;
	private float m_showAnimTimer = 0;	
	private bool m_hideAnim = false;
	public float m_hideAnimTime = 0.3f;
	private float m_hideAnimTimer = 0;
	
	private static ConnectErrorPopup m_instance = null;

	public UITexture backGround;

	protected System.Action m_okAction;
	protected System.Action m_noAction;

	public UILabel descLabel;

	public UIButton okBtn;
	public UISprite okBtnLabelImg;
	public UIButton noBtn;
	public GameObject buttonArea;

	public Transform iconArea;

	bool isClickOk = true;

	/// <summary>
	/// The parent is the current UICamera if there is one, else the lobby UI root, else the in-game
	/// UI root. If none exists and no popup is open, this returns null and the Show methods fail
	/// when they set the label text.
	/// </summary>
	private static ConnectErrorPopup CheckInstance()
	{
		if(UICamera.currentCamera!=null)
		{
			if(m_instance==null)
			{
				m_instance = Instantiate(ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab, "UI/ConnectErrorPopup/ConnectErrorPopup")).GetComponent<ConnectErrorPopup>();
				m_instance.transform.parent = UICamera.currentCamera.transform;
				m_instance.transform.localScale = Vector3.one;
				m_instance.transform.localPosition = Vector3.zero;
			}
		}
		else if(LobbyUIManager.Instance)
		{
            if (m_instance == null)
            {
                m_instance = Instantiate(ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab, "UI/ConnectErrorPopup/ConnectErrorPopup")).GetComponent<ConnectErrorPopup>();
                m_instance.transform.parent = LobbyUIManager.Instance.transform;
                m_instance.transform.localScale = Vector3.one;
                m_instance.transform.localPosition = Vector3.zero;
            }
		}
		else if(IngameUIManager.Instance)
		{
			if(m_instance==null)
			{
				m_instance = Instantiate(ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab, "UI/ConnectErrorPopup/ConnectErrorPopup")).GetComponent<ConnectErrorPopup>();
				m_instance.transform.parent = IngameUIManager.Instance.transform;
				m_instance.transform.localScale = Vector3.one;
				m_instance.transform.localPosition = Vector3.zero;
			}
		}

		return m_instance;
	}

	public void Hide()
	{
		m_hideAnim = true;
	}

	public static void Show(string desc = "", System.Action okAction = null, System.Action noAction = null)
	{
		var p = CheckInstance();

		p.descLabel.text = desc;

		p.m_okAction = okAction;
		p.m_noAction = noAction;
		p.okBtnLabelImg.spriteName = "btn_error_ok";

		p.init();
	}

	public static void ShowRetryPopup(System.Action okAction, System.Action noAction = null)
	{
		var p = CheckInstance();

		p.descLabel.text = LangPack.Get("ConnectError");

		p.m_okAction = okAction;
		p.m_noAction = noAction;

		p.okBtnLabelImg.spriteName = "btn_retry";
		p.init();
	}

	public static void ShowRetryPopup(string desc, string subDesc, System.Action okAction, System.Action noAction = null)
	{
		var p = CheckInstance();

		p.descLabel.text = string.Format("{0}\n({1})", desc, subDesc);

		p.m_okAction = okAction;
		p.m_noAction = noAction;

		p.okBtnLabelImg.spriteName = "btn_retry";

		p.init();
	}

	public static void ShowRetryPopup(string subDesc, System.Action okAction, System.Action noAction = null)
	{
		var p = CheckInstance();

		p.descLabel.text = string.Format("{0}", subDesc);

		p.m_okAction = okAction;
		p.m_noAction = noAction;

		p.okBtnLabelImg.spriteName = "btn_retry";

		p.init();
	}

	private void init()
	{
		m_showAnim = true;
		// The animation times are reset to 0.3 seconds here, so values set in the Inspector are
		// overwritten on every Show.
		m_showAnimTime = 0.3f;
		m_showAnimTimer = 0;

		m_hideAnim = false;
		m_hideAnimTimer = 0; 
		m_hideAnimTime = 0.3f;

		iconArea.localScale = Vector3.zero;
		// The icon is raised by 42 only when the button row is shown, to leave room for it.
		iconArea.localPosition = new Vector3(0, m_okAction != null?42:0, 0);
		backGround.alpha = 0;

		if(m_okAction != null)
		{
			// With no OK action the buttons are hidden, and Update closes the popup on its own
			// once the show phase ends.
			buttonArea.SetActive(m_okAction != null);

			if(m_noAction !=null)
			{
				okBtn.transform.localPosition = new Vector3(-91,-172,0);
				noBtn.transform.localPosition = new Vector3(93,-172,0);
			}
			else
			{
				okBtn.transform.localPosition = new Vector3(1,-172,0);
				// With a single button, OK is centred and the cancel button is moved far off
				// screen rather than disabled.
				noBtn.transform.localPosition = new Vector3(0,9999,0);
			}
		}
		else
		{
			buttonArea.SetActive(m_okAction != null);
		}
	}

	void Update ()
	{
		if(m_showAnim)
		{
			m_showAnimTimer += Time.deltaTime;
			
			float animTimer = m_showAnimTimer / m_showAnimTime;
			animTimer = animTimer<= 1?animTimer:1;

			iconArea.localScale = Vector3.one * Easing.EaseInOut(animTimer,EasingType.Cubic);

			backGround.alpha = 0.7f * animTimer;
			
			// The show phase lasts one second longer than the scale-in. With 0.3 seconds it ends
			// after 1.3 seconds, and a popup without an OK action starts hiding then.
			if(m_showAnimTimer >= m_showAnimTime+1)
			{
				m_showAnim = false;
				
				if(m_okAction == null)
				{
					m_hideAnim = true;	
				}
			}
		}
		else if( m_hideAnim )
		{
			m_hideAnimTimer += Time.deltaTime;
			
			float animTimer = m_hideAnimTimer / m_hideAnimTime;
			animTimer = animTimer<= 1?animTimer:1;

			iconArea.localScale = Vector3.one * Easing.EaseInOut(1-animTimer,EasingType.Cubic);

			backGround.alpha = 0.7f * (1-animTimer);
						
			// Hiding stops at 60% of the hide time, which is 0.18 seconds at 0.3. Background alpha
			// is then 0.7 × 0.4 = 0.28, so the popup is removed before it has fully faded.
			if(animTimer >= 0.6)
			{
				Destroy(m_instance.gameObject);
				// The static reference is cleared before the callback runs, so a callback that
				// calls Show gets a new popup.
				m_instance = null;

				// isClickOk starts true, so an automatic close takes this branch, and with no OK
				// action nothing is called.
				if( isClickOk)
				{
					if(m_okAction != null)
					{
						m_okAction();	
					}
				}
				else
				{
					if(m_noAction != null)
					{
						m_noAction();	
					}
				}
			}
		}
	}

	public static ConnectErrorPopup Instance
	{
		get { return m_instance; }
	}

	public void OnClickOkButton()
	{
		isClickOk = true;
		Hide();
	}

	public void OnClickCancelButton()
	{
		if( m_noAction != null)
		{
			isClickOk = false;
		}
		else
		{
			//Cancel 버튼 눌러서 리턴할 곳이 없을때 확인버튼과 동일하게 실행
			isClickOk = true;
		}

		Hide();
	}
}
