using System;

using NE.Hsp;

/// <summary>
/// HSPUi URI.
/// </summary>
public class HSPUiUri : IDisposable
{
    /// <summary>
    /// This is public so HSPUiLauncher.Launch can pass the index to the bridge. It names the native
    /// URI object, and every method here sends it along.
    /// </summary>
    public int _index;

    /// <summary>
    /// Initializes a new instance of the <see cref="HSPUiUri"/> class.
    /// </summary>
    /// <param name="index">Index.</param>
    public HSPUiUri(int index)
    {
        // Takes an index issued by the bridge, as from GetUiUri or GetCurrentView. The number is
        // not checked here.
        this._index = index;
    }

    /// <summary>
    /// Releases instance HSPUiUri
    /// If Dispose() not called, instance not releases until application ends.
    /// </summary>
    public void Dispose()
    {
        // Releases the native URI object. _index keeps its value, so calls made afterwards still
        // reach the bridge with the released index.
        HspNativeBridge.ReleaseObject(_index);
    }

    /// <summary>
    /// Gets the action.
    /// </summary>
    /// <returns>The action.</returns>
    public string GetAction()
    {
		// Reads the action from the native object. For URIs built by GetUiUri with a value from
		// HSPUiUriAction, that action string is expected back.
		return HspNativeBridge.UiGet<string>(HspNativeBridge.UiGetAction.GET_ACTION, _index);
    }

    /// <summary>
    /// Containses the parameter.
    /// </summary>
    /// <returns><c>true</c>, if parameter was containsed, <c>false</c> otherwise.</returns>
    /// <param name="key">Key.</param>
    public bool ContainsParameter(string key)
    {
		// Asks the native object whether key is set on this URI. Keys are the HSPUiUriParameterKey
		// constants.
		return HspNativeBridge.UiGet<bool>(HspNativeBridge.UiGetAction.CONTAINS_PARAMETER, _index, key);
    }

    /// <summary>
    /// Gets the parameter.
    /// </summary>
    /// <returns>The parameter.</returns>
    /// <param name="key">Key.</param>
    public string GetParameter(string key)
    {
		// The value always comes back as a string, even for member or game numbers, so callers
		// convert it themselves.
		return HspNativeBridge.UiGet<string>(HspNativeBridge.UiGetAction.GET_PARAMETER, _index, key);
    }

    /// <summary>
    /// Sets the parameter.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="val">Value.</param>
    public void SetParameter(string key, string val)
    {
		// Values are strings. Boolean keys take HSPUiUriParameterValue.TRUE or FALSE, and
		// ORIENTATION takes one of the ORIENTATION_ constants. A null callback means no completion
		// is reported.
		HspNativeBridge.UiCall(HspNativeBridge.UiCallAction.SET_PARAMETER, null, _index, key, val);
    }

    /// <summary>
    /// Defines the action value.
    /// </summary>
    public class HSPUiUriAction
    {
		// 내 프로필 화면.
		public const string PROFILE_MYPROFILE = "profile.myprofile";

		// 타 프로필 화면.
		public const string PROFILE_USERPROFILE = "profile.userprofile";

		// 내 프로필 상세정보 화면.
		public const string PROFILE_MYPROFILE_DETAIL = "profile.myprofile.detail";

		// 타 프로필 상세정보 화면.
		public const string PROFILE_USERPROFILE_DETAIL = "profile.userprofile.detail";

		// 닉네임 설정 화면.
		public const string PROFILE_MYPROFILE_SETTING_NICKNAME = "profile.myprofile.setting.nickname";

		// 한마디 설정 화면.
		public const string PROFILE_MYPROFILE_SETTING_TODAYWORDS = "profile.myprofile.setting.todaywords";

		// 최근 플레이에 대한 공개 범위 설정 화면.
		public const string PROFILE_MYPROFILE_SETTING_PRIVACY = "profile.myprofile.setting.privacy";

		// 계정정보 페이지.
		public const string PROFILE_MYPROFILE_ACCOUNTINFO = "profile.myprofile.accountinfo";

		// 리셋 인증 화면.
		public const string PROFILE_MYPROFILE_ACCOUNTINFO_RESET = "profile.myprofile.accountinfo.reset";

		// 연락처 사용 동의 화면.
		public const string PROFILE_MYPROFILE_AGREEMENT_USECONTACTS = "profile.myprofile.agreement.usecontacts";

		// 업적 리스트 화면.
		public const string ACHIEVEMENT_LIST = "achievement.list";

		// 친구 비교 UI - 활성화 여부는 운영 환경에서 설정함. 반드시 지원 여부를 체크해야 함.
		public const string ACHIEVEMENT_VS = "achievement.vs";

		// 랭킹 리스트 화면.
		public const string RANKING_LIST = "ranking.list";

		// 랭킹 비교 UI - 활성화 여부는 운영 환경에서 설정함. 반드시 지원 여부를 체크해야 함.
		public const string RANKING_VS = "ranking.vs";
		
		// 랭킹 피드 화면.
		public const string RANKING_DETAIL = "ranking.detail";
		
		// 내가 최근에 플레이한 게임 리스트 화면.
		public const string PROFILE_RECENTPLAYEDGAMELIST = "profile.recentplayedgamelist";

		// 친구 추가를 통한 내가 친구추가한 리스트 화면.
		public const string SOCIAL_FOLLOWINGLIST = "social.followinglist";

		// 친구 차단ㅇ ㅡ한 내가 친구차단한 리스트 화면.
		public const string SOCIAL_BLOCKINGLIST = "social.blockinglist";

		// 친구 추가 화면.
		public const string SOCIAL_FOLLOW = "social.follow";

		// 친구 차단 화면.
		public const string SOCIAL_BLOCK = "social.block";

		// 컨텐츠.
		public const string MESSAGE_LIST = "message.list";

		// 게임플러스 화면.
		public const string GAMEPLUS = "gameplus";

		// 고객센터 화면.
		public const string SUPPORTS_CSCENTER = "supports.cscenter";

		// 공지 화면.
		public const string SUPPORTS_NOTICE = "supports.notice";

		// FAQ 화면.
		public const string SUPPORTS_FAQ = "supports.faq";

		// 이용약관 > 개인정보 정책화면
		public const string SUPPORTS_TERMS_PRIVACY = "supports.terms.privacy";

		// 이용약관 > 이용약관
		public const string SUPPORTS_TERMS_USE = "supports.terms.use";

		// 이용약관 > 포털 이용약관
		public const string SUPPORTS_TERMS_DRAMETOR = "supports.terms.drametor";

		// 이용약관 > 계정관리 및 정책 위반조치 정책
		public const string SUPPORTS_TERMS_PUNISH = "supports.terms.punish";

		// 이벤트 화면.
		public const string SUPPORTS_TOAST_EVENT = "supports.toast.event";

		// 웹뷰 화면.
		public const string WEBVIEW = "webview";
    }

    /// <summary>
    /// Defines the parameter key.
    /// </summary>
    public class HSPUiUriParameterKey
    {
        /// <summary>
        /// Show TOP BAR or not. Value should be "true" or "false".
        /// </summary>
        public const string TOPBAR_SHOW = "_topbarShow";

        /// <summary>
        /// Show GOBACKBAR or not. Value should be "true" or "false".
        /// </summary>
        public const string GNB_SHOW = "_gnbShow";

        /// <summary>
        /// The title showed in the TOP BAR.
        /// </summary>
        public const string TITLE = "_title";

        /// <summary>
        /// The orientation. Value should be ORIENTATION_PORTRAIT or ORIENTATION_LANDSCAPE or ORIENTATION_BOTH.
        /// </summary>
        public const string ORIENTATION = "_orientation";

        /// <summary>
        /// The memberNo of the target user.
        /// </summary>
        public const string MEMBER_NO = "memberNo";

        /// <summary>
        /// The memberNo of the user (HSP UI Launcher).
        /// </summary>
        public const string OWNER_MEMBER_NO = "ownermemberNo";

        /// <summary>
        /// The memberNo of the user (opponent).
        /// </summary>
        public const string OPPONENT_MEMBER_NO = "opponentmemberNo";

        /// <summary>
        /// The game no.
        /// </summary>
        public const string GAME_NO = "gameNo";

        /// <summary>
        /// The ranking factor.
        /// </summary>
        public const string RANKING_FACTOR = "rankingFactor";

        /// <summary>
        /// The image URL.
        /// </summary>
        public const string IMAGE_URL = "imageUrl";

        /// <summary>
        /// The phone no.
        /// </summary>
        public const string PHONE_NO = "phoneNo";

        /// <summary>
        /// The email address.
        /// </summary>
        public const string EMAIL_ADDRESS = "email";

        /// <summary>
        /// Show BACK button or not. Value should be "true" or "false".
        /// </summary>
        public const string BACK_BUTTON = "_backbutton";

        /// <summary>
        /// Stack the HSP UI or not. Value should be "true" or "false".
        /// </summary>
        public const string HISTORY = "_history";

        /// <summary>
        /// Use webclient or not. Value should be "true" or "false".
        /// </summary>
        public const string USE_WEB_CLIENT = "_usewebclient";

        /// <summary>
        /// LoadUrl on WebView.
        /// </summary>
        public const string WEB_URL = "weburl";
        
        /// <summary>
        /// Portal member ID. (landing page url with the portal member ID)
        /// </summary>
        public const string DRAMETOR_ID = "drametorId";
    }

    /// <summary>
    /// Defines the parameter value.
    /// </summary>
    public class HSPUiUriParameterValue
    {
        /// <summary>
        /// Parameters are stored as strings, so booleans are written as these exact literals. They
        /// are used for TOPBAR_SHOW, GNB_SHOW, BACK_BUTTON, HISTORY and USE_WEB_CLIENT.
        /// </summary>
        public const string TRUE = "true";
        public const string FALSE = "false";
        /// <summary>
        /// These three are the only values the ORIENTATION key is documented to take.
        /// </summary>
        public const string ORIENTATION_PORTRAIT = "portrait";
        public const string ORIENTATION_LANDSCAPE = "landscape";
        public const string ORIENTATION_BOTH = "both";
    }
}
