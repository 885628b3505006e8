using System;
using System.Text;
using System.Timers;
using System.Collections.Generic;
using UnityEngine;
using NHSP;

/// <summary>
/// This one component receives every profile callback, so each callback replaces or extends the
/// shared result text.
/// </summary>
public class ProfileExample : MonoBehaviour, HSPProfile.HSPLoadProfilesCB, HSPProfile.HSPLoadDetailedProfileCB, HSPMyProfile.HSPLoadMyProfileCB, HSPMyProfile.HSPReportNicknameCB, HSPMyProfile.HSPReportTodayWordsCB, HSPMyProfile.HSPReportGenderCB {

	//	Scroll 
	private Vector2 scrollPosition = Vector2.zero;
	//	Member numbers
	private String imgUrl = String.Empty;
	private String profileMemberNo1    = String.Empty;
	private String profileMemberNo2    = String.Empty;
	//	nickname
	private String nickname = String.Empty;
	//	gender
	private String gender = String.Empty;
	//	today word
	private String todayWord = String.Empty;
	//	Text view
	private StringBuilder textString = new StringBuilder();
	//	Current image
	private Texture2D currentTexture = null;

	/// <summary>
	/// Counts the detailed profiles received in the current chain. It is also the index of the next
	/// profile to request.
	/// </summary>
	private int detailProfileCount = 0;
	/// <summary>
	/// Set only by OnMyProfileLoad. The report buttons do nothing but show a message while it is
	/// null.
	/// </summary>
	private HSPMyProfile _myProfile = null;
	private List<HSPProfile> profileList = null;

	void Awake() {
		//        Disable component and wait for initialization process
		enabled = false;
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			GetComponent<HSPExample>().enabled = true;
			enabled = false;
		}
	}

	void OnGUI() {
		HSPGUI.PresetGUI();
		GUILayout.Space(10);
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();

		if(Input.touchCount>0){
			if(Input.GetTouch(0).phase==TouchPhase.Moved){
				// A touch drag scrolls at half the finger delta.
				scrollPosition.y += Input.GetTouch(0).deltaPosition.y * 0.5f;
			}
		}

		scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUILayout.MinWidth(HSPGUI.MenuWidth));
		//			Back button
		if (HSPGUI.Button("Back to main")) {
			GetComponent<HSPExample>().enabled = true;
			enabled = false;
		}

		GUILayout.Space(10);


		GUILayout.BeginVertical("Box");
		//			Member numbers
		HSPGUI.LabelAndTextField("Member No[1]", ref profileMemberNo1);
		HSPGUI.LabelAndTextField("Member No[2]", ref profileMemberNo2);
		if (HSPGUI.Button("Load profile")) {
			List<long> memberNumberList = new List<long>();

			//			Member number 1
			if (!String.IsNullOrEmpty(profileMemberNo1)) {
				// Convert.ToInt64 throws FormatException on non-numeric text, so each filled field
				// must hold digits.
				memberNumberList.Add(Convert.ToInt64(profileMemberNo1));
			}
			//			Member number 2
			if (!String.IsNullOrEmpty(profileMemberNo2)) {
				memberNumberList.Add(Convert.ToInt64(profileMemberNo2));
			}

			//            Only call API, if the count of valid member numbers are bigger than 0
			if (memberNumberList.Count > 0) {
				//				Call API
				HSPProfile.LoadProfiles(memberNumberList, this);
			}
		}
		GUILayout.EndVertical();
		// Detailed loading resets the count and starts at index 0, so the first callback replaces
		// the text instead of appending.
		GUILayout.BeginVertical("Box");
		//			Call API
		if (HSPGUI.Button("Load detail profile")) {
			//				Count to confirm that all file informations are downloaded
			if (profileList != null) {
				//					Initiallize count
				detailProfileCount = 0;
				//					Call API
				profileList[0].LoadDetailedProfile(this);
			}
		}
		GUILayout.EndVertical();
		GUILayout.BeginVertical("Box");
		//			Call API
		if (HSPGUI.Button("Load MyProfile")) {
			//				Call API
			HSPMyProfile.LoadMyProfile(this);
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical("Box");
		//			Nickname
		HSPGUI.LabelAndTextField("Nickname", ref nickname);
		if (HSPGUI.Button("Report nickname")) {
			//				Cannot valid if there is no callback of LoadMyProfile
			if (_myProfile != null) {
				//					Empty check
				if (String.IsNullOrEmpty(nickname)) {
					textString = new StringBuilder("Nickname is empty.");
				} else {    
					//						Call API
					_myProfile.ReportNickname(nickname, this);
				}
			} else {
				//					Notify that the call of MyProfile API is necessary
				textString = new StringBuilder("LoadMyProfile must be called.");
			}
		}

		GUILayout.EndVertical();
		GUILayout.BeginVertical("Box");
		//			Gender
		HSPGUI.LabelAndTextField("Gender(M/F)", ref gender);
		if (HSPGUI.Button("Report gender")) {
			//				Cannot valid if there is no callback of LoadMyProfile
			if (_myProfile != null) {
				//					Determine the gnder from input text
				HSPDetailedProfile.HSPGender reportedGender = HSPDetailedProfile.HSPGender.HSP_GENDER_UNKNOWN;
				// M or F in either case. Any other text, including empty, reports
				// HSP_GENDER_UNKNOWN.
				if (gender.ToUpper() == "M") {
					reportedGender = HSPDetailedProfile.HSPGender.HSP_GENDER_MALE;
				} else if (gender.ToUpper() == "F") {
					reportedGender = HSPDetailedProfile.HSPGender.HSP_GENDER_FEMALE;
				}
				//					Call API
				_myProfile.ReportGender(reportedGender, this);
			} else {
				//					Notify that the call of MyProfile API is necessary
				textString = new StringBuilder("LoadMyProfile must be called.");
			}
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical("Box");
		HSPGUI.LabelAndTextField("Today word", ref todayWord);
		if (HSPGUI.Button("Report today\n word")) {
			//				Cannot valid if there is no callback of LoadMyProfile
			if (_myProfile != null) {
				//					Empty check
				if (String.IsNullOrEmpty(todayWord)) {
					textString = new StringBuilder("Today words is empty.");
				} else {    
					//						Call API
					_myProfile.ReportTodayWords(todayWord, this);
				}
			} else {
				//					Notify that the call of MyProfile API is necessary
				textString = new StringBuilder("LoadMyProfile must be called.");
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndScrollView ();
		GUILayout.EndVertical();
		GUILayout.BeginVertical();

		//			Display result string
		Rect drawRect = GUILayoutUtility.GetRect(Screen.width / 2, Screen.height);
		GUI.TextArea(drawRect, textString.ToString());

		//			Display downloaded image
		if (currentTexture != null) {
			// Drawn at the texture's own pixel size, 50 px right of the screen's middle and 100 px
			// above the bottom. On a 1280x720 screen that is (690, 620).
			GUI.DrawTexture(new Rect(Screen.width / 2 + 50, Screen.height - 100,
			                         currentTexture.width, currentTexture.height),
			                currentTexture);
		}

		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		HSPGUI.RestoreGUI();
	}

	/// <summary>
	/// Old profiles are disposed only on success, just before the new list replaces them. On
	/// failure the previous list stays in place for detailed loading.
	/// </summary>
	public void OnProfilesLoad(List<HSPProfile> profiles, HSPResult result) {
		//			Receive and show the callback result
		this.textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));
		if (result.IsSuccess()) {
			this.textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Total count",    profiles.Count));
			//				Dispose previously stored profiles if needed
			if (this.profileList != null) {
				foreach (HSPProfile oldProfile in this.profileList) {
					oldProfile.Dispose();
				}
			}
			//				Store the profile list
			this.profileList = profiles;

			//				Loop all profiles

			foreach (HSPProfile profile in profiles) {
				//					Member number
				this.textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Member No",  profile.GetMemberNo()));
				//					Nickname
				this.textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Nickname",   profile.GetNickname()));
				//					Last login time
				this.textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Last logged in time", profile.GetLastLoginDate()));
				//					Original image url
				this.textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Photo URL",   profile.GetProfileImageURL(false)));
				//					Thumbnail image url
				this.textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Thumbnail URL", profile.GetProfileImageURL(true)));
				this.textString.Append("\n");
			}
		}
	}

	/// <summary>
	/// Requests run one at a time. Each successful callback requests
	/// profileList[detailProfileCount] until the count reaches the list size. A failed result ends
	/// the chain and leaves the count where it stopped.
	/// </summary>
	public void OnDetailedProfileLoad(HSPDetailedProfile detailedProfile, HSPResult result) {
		//			Receive and show the callback result
		if (this.detailProfileCount == 0) {
			// The first result of a chain replaces the text. Later ones append after a blank line.
			this.textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));
		} else {
			this.textString.Append("\n" + HSPExampleUtil.GetDisplayHSPResult(result));
		}
		// The detailed profile is disposed only after its fields are copied into the text.
		if (result.IsSuccess()) {
			//				Age
			this.textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Age",        detailedProfile.GetAge()));
			//				Gender
			this.textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Gender",     detailedProfile.GetGender()));
			//				Today word
			this.textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Today word", detailedProfile.GetTodayWords()));

			//				Dispose profile if needed
			detailedProfile.Dispose();
			//				Increase count
			this.detailProfileCount++;
			//				Call API recursively
			if (detailProfileCount < profileList.Count) {
				profileList[detailProfileCount].LoadDetailedProfile(this);
			}
		}
	}

	public void OnMyProfileLoad(HSPMyProfile myProfile, HSPResult result) {
		//			Receive and show the callback result
		this.textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));
		if (result.IsSuccess()) {
			//				Member number
			this.textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Member No",       myProfile.GetMemberNo()));
			//				Nickname
			this.textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Nickname",        myProfile.GetNickname()));
			//				Original image url
			this.textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Photo URL",       myProfile.GetProfileImageURL(false)));
			//				Thumbnail image url
			this.textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Thumbnail URL",   myProfile.GetProfileImageURL(true)));

			//				Download image and set to ui
			myProfile.LoadMyProfileImage(delegate(HSPResult loadResult, Texture2D imageData) {
				// The texture changes only on success. Otherwise the previous image stays on
				// screen.
				if (loadResult.IsSuccess()) {
					this.currentTexture = imageData;
				}
			});
		}

		//         Dispose profile if needed
		if (_myProfile != null) {
			// This runs whether or not the load succeeded. The previous profile is disposed and
			// the passed one replaces it.
			_myProfile.Dispose();
		}
		_myProfile = myProfile;
	}

	/// <summary>
	/// The nickname, gender and today-word reports all share this callback, so the text shows only
	/// the latest result.
	/// </summary>
	public void OnReport(HSPResult result) {
		this.textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));
	}

}
