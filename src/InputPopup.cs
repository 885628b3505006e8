/*
 * Shows one modal text-input popup for a new nickname or a coupon code, then reports through a
 * callback whether the server accepted it. ShowInputPopup creates the prefab under the first
 * available UI root, and init configures it for the input type. Update scales the box in, and once
 * a close or a server success sets m_hideAnim, it scales the box out. During hiding it destroys
 * the object, invokes the callback with _isOK and clears the static instance, which allows the
 * next popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class InputPopup : MonoBehaviour {
	public enum InputType {
		NickName,
		Coupon
	}

	public GameObject closeBtn;

	private bool m_showAnim;
	private float m_showAnimTimer;

	private bool m_hideAnim;
	private float m_hideAnimTimer;
	/// <summary>
	/// Only one popup exists at a time. This is set when one is created and cleared when its hide
	/// animation ends.
	/// </summary>
	private static InputPopup m_instance;

	public float m_showAnimTime = 0.3f;
	public float m_hideAnimTime = 0.3f;

	public UITexture backGround;
	public Transform boxArea;
	public UIInput inputText;
	public UISprite titleSprite;

	private InputType _inputType;
	private Action<bool> _callBack;

	/// <summary>
	/// Passed to the callback. It is true only after the server reports success, and a close leaves
	/// it false.
	/// </summary>
	private bool _isOK = false;
	
	/// <summary>
	/// The parent is chosen in this order: the current UI camera, the lobby UI, then the in-game
	/// UI. If a popup already exists, the call does nothing and its type and callback are not
	/// applied. If no parent is found, no popup is made and the callback never runs.
	/// </summary>
	private static void CheckInstance(InputType inputType, System.Action<bool> callBack) {
		if(UICamera.currentCamera != null) {
			if(m_instance == null) {
				m_instance = (GameObject.Instantiate(ResourcesManager.LoadAsset<GameObject>(
					AssetManager.AssetBundleType.Prefab, "UI/InputPopup/InputPopup")) as GameObject).GetComponent<InputPopup>();
				m_instance.transform.parent = UICamera.currentCamera.transform;
				m_instance.transform.localScale = Vector3.one;
				m_instance.init(inputType, callBack);
			}
		} else if(LobbyUIManager.Instance) {
			if(m_instance == null) {
				m_instance = (GameObject.Instantiate(ResourcesManager.LoadAsset<GameObject>(
					AssetManager.AssetBundleType.Prefab, "UI/InputPopup/InputPopup")) as GameObject).GetComponent<InputPopup>();
				m_instance.transform.parent = LobbyUIManager.Instance.transform;
				m_instance.transform.localScale = Vector3.one;
				m_instance.init(inputType, callBack);
			}
		} else if(IngameUIManager.Instance) {
			if(m_instance == null) {
				m_instance = (GameObject.Instantiate(ResourcesManager.LoadAsset<GameObject>(
					AssetManager.AssetBundleType.Prefab, "UI/InputPopup/InputPopup")) as GameObject).GetComponent<InputPopup>();
				m_instance.transform.parent = IngameUIManager.Instance.transform;
				m_instance.transform.localScale = Vector3.one;
				m_instance.init(inputType, callBack);
			}
		}
	}

	public static void ShowInputPopup(InputType inputType, System.Action<bool> callBack) {
		CheckInstance(inputType, callBack);
	}

	/// <summary>
	/// Starts the show animation from a zero-scale box and a transparent background. Only the
	/// nickname variant hides the close button, so it can be left only through a successful rename.
	/// </summary>
	private void init(InputType inputType, System.Action<bool> callBack) {
		m_showAnim = true;
		m_showAnimTime = 0.3f;
		m_showAnimTimer = 0;
		m_hideAnim = false;
		m_hideAnimTimer = 0;
		m_hideAnimTime = 0.3f;

		backGround.alpha = 0.0f;
		boxArea.localScale = Vector3.zero;

		_callBack = callBack;
		_inputType = inputType;
		switch (inputType) {
		case InputType.NickName:
			titleSprite.spriteName = "text_nickname";
			inputText.defaultText = LangPack.Get("InputNewNickName");
			inputText.label.text = LangPack.Get("InputNewNickName");
			// Both types allow 16 typed characters, but OnClickOK accepts only 2 to 12 for a
			// nickname.
			inputText.characterLimit = 16;
			inputText.validation = UIInput.Validation.Japan;
			closeBtn.gameObject.SetActive(false);
			break;
		case InputType.Coupon:
			titleSprite.spriteName = "text_coupon";
			inputText.defaultText = LangPack.Get("InputCoupon");
			inputText.label.text = LangPack.Get("InputCoupon");
			inputText.characterLimit = 16;
			inputText.validation = UIInput.Validation.Alphanumeric;
			closeBtn.gameObject.SetActive(true);
			break;
		default:
			break;
		}

		// Resizes the title sprite to the native size of the sprite just chosen.
		titleSprite.MakePixelPerfect();
	}
	
	void Update () {
		if(m_showAnim) {
			m_showAnimTimer += Time.deltaTime;
			float scale = m_showAnimTimer / m_showAnimTime;
			scale = (scale <= 1.0f) ? scale : 1.0f;
			// Example with m_showAnimTime 0.3: at 0.15 s the progress is 0.5, so the box scale is
			// EaseInOut(0.5) and the background alpha is 0.35.
			boxArea.localScale = Vector3.one * Easing.EaseInOut(scale, EasingType.Cubic);
			backGround.alpha = 0.7f * scale;

			// The show flag stays on for a further second after the box is fully open. Because
			// hiding is in the else branch, a close or success during roughly the first 1.3 s
			// starts shrinking only after that.
			if(m_showAnimTimer >= m_showAnimTime + 1.0f)
			{
				m_showAnim = false;
			}

		} else if(m_hideAnim) {
			m_hideAnimTimer += Time.deltaTime;
			float alpha = m_hideAnimTimer / m_hideAnimTime;
			alpha = (alpha <= 1.0f) ? alpha : 1.0f;
			boxArea.localScale = Vector3.one * Easing.EaseInOut(1.0f - alpha, EasingType.Cubic);
			backGround.alpha = 0.7f * (1.0f - alpha);
			// The popup is removed at 60% of the hide progress, which is 0.18 s with a 0.3 s hide
			// time, while the box is still partly visible.
			if(alpha >= 0.6) {
				// Destroy takes effect at the end of the frame, so m_instance is still readable
				// for the callback. The callback runs before m_instance is cleared, so a new
				// ShowInputPopup made inside it is ignored.
				GameObject.Destroy(m_instance.gameObject);
				if(_callBack != null) {
					_callBack(m_instance._isOK);
					_callBack = null;
				}
				m_instance = null;
			}
		}
	}

	public static InputPopup Instance {
		get { return m_instance; }
	}

	public void OnClickClose() {
		// Extra clicks after hiding has started are ignored.
		if(m_hideAnim) return;
		m_hideAnim = true;
		_isOK = false;
	}

	/// <summary>
	/// Returns true if any line of the "ngWord" text resource occurs inside the name. A missing
	/// resource returns false.
	/// </summary>
	public bool CheckNGWord(string nickName)
	{
		TextAsset txtFile = Resources.Load("ngWord", typeof(TextAsset)) as TextAsset;
		if (txtFile == null) return false;
		TextReader SR = new StringReader( txtFile.text );
		string Text = SR.ReadLine();
		while(Text != null)
		{
			// This is a case-sensitive substring test, so an empty line in the list matches every
			// name.
			if(nickName.Contains(Text))
			{
				return true;
			}
			
			Text = SR.ReadLine();
		}
		
		return false;
	}

	public void OnClickOK() {
		if(m_hideAnim) return;
		switch(_inputType) {
		case InputType.NickName:
			{
				// Checks the label text. The field shows the placeholder until the user types, so
				// comparing against it rejects an untouched field.
				if(inputText.label.text.Length < 2 || inputText.label.text.Length > 12 || inputText.label.text == LangPack.Get("InputNewNickName")) {
				    InfoPopup.ShowWarningPopup(LangPack.Get("InvalidNickName"));
				} else if(CheckNGWord(inputText.label.text)) {
				    InfoPopup.ShowWarningPopup(LangPack.Get("InvalidNickName2"));
				} else {
					// The popup closes only when the server reports success. A rejection shows a
					// warning and leaves the popup open for another try.
					User.UpdateName(inputText.label.text, delegate (HttpManager.HttpStatus httpStatus, JSONObject result){
						if(httpStatus == HttpManager.HttpStatus.Ok) {
							bool success = result.GetBoolean("success");
							int error_type = result.GetInt("status");
							if(success) {
								m_hideAnim = true;
								_isOK = true;
							} else {
								//에러메시지
								string warningMessage = string.Empty;
								// The warning comes from the first source found: a localized text
								// keyed by the status code, then the message of an "error" object,
								// then the first message of an "error" list. If none is found, the
								// warning is empty.
								if(LangPack.ContainsKey(string.Format("ErrorMessage{0}", error_type))) {
									warningMessage = LangPack.Get(string.Format("ErrorMessage{0}", error_type));
								} else if(result.GetJSONObject("error") != null) {
									JSONObject errorType = result.GetJSONObject("error");
									warningMessage = errorType.GetString("message");
				    			} else if(result.GetJSONList("error") != null) { //에러가 배열로 왔을경우.
									List<JSONObject> errorMsg = result.GetJSONList("error");
									if (errorMsg.Count > 0){
										warningMessage = errorMsg[0].GetString("message");
									}
								}
								InfoPopup.ShowWarningPopup(warningMessage);
							}
						} else {
							// On an HTTP failure, retry runs OnClickOK again with the text
							// currently in the field. Cancel does nothing, and the popup stays
							// open.
							ConnectErrorPopup.ShowRetryPopup(delegate(){
								OnClickOK();
							},delegate(){
							});
						}
                        
					});
				}
			}
			break;
		case InputType.Coupon:
			{
				// A coupon must be exactly 16 characters, the same as the input's character limit.
				// Alphanumeric validation was set in init.
				if(inputText.label.text.Length != 16 || inputText.label.text == LangPack.Get("InputCoupon")) {
				    InfoPopup.ShowWarningPopup(LangPack.Get("InvalidCoupon"));
				} else {
					Wealth.InputCoupon(inputText.label.text, delegate (HttpManager.HttpStatus httpStatus, JSONObject result){
						if(httpStatus == HttpManager.HttpStatus.Ok) {
							bool success = result.GetBoolean("success");
							int error_type = result.GetInt("status");
							if(success) {
								m_hideAnim = true;
								_isOK = true;
							} else {
								//에러메시지
								string warningMessage = string.Empty;
								if(LangPack.ContainsKey(string.Format("ErrorCouponMessage{0}", error_type))) {
									warningMessage = LangPack.Get(string.Format("ErrorCouponMessage{0}", error_type));
				    			} else if(result.GetJSONObject("error") != null) {
									JSONObject errorType = result.GetJSONObject("error");
									warningMessage = errorType.GetString("message");
				    			} else if(result.GetJSONList("error") != null) { //에러가 배열로 왔을경우.
									List<JSONObject> errorMsg = result.GetJSONList("error");
									if (errorMsg.Count > 0){
										warningMessage = errorMsg[0].GetString("message");
									}
								}
								InfoPopup.ShowWarningPopup(warningMessage);
							}
						} else {
							ConnectErrorPopup.ShowRetryPopup(delegate(){
								OnClickOK();
							},delegate(){
							});
						}
					});
				}
			}
			break;
		}
	}
}
