using System;

// 서버 설정. BASE_URL 은 환경 변수 GAME_SERVER_URL (기본값 http://127.0.0.1:5080).
// URL_* = BASE_URL + 이름으로 만든 경로: URL_<GROUP>_<ACTION> → /<group>/<action> (두 번째 단어부터는 camelCase,
// 이름의 철자 오류 LOOUT / REINFOCE 는 경로에서는 logout / reinforce).
public static class Config
{
	public static readonly string BASE_URL = ReadBaseUrl();

	public const string CURRENT_GAME_VERSION = "1.0.0";
	public const string CURRENT_BUILD_ID = "1";

	// user
	public static readonly string URL_USER_LOGIN = BASE_URL + "/user/login";
	public static readonly string URL_USER_LOOUT = BASE_URL + "/user/logout";
	public static readonly string URL_USER_REGISTER = BASE_URL + "/user/register";
	public static readonly string URL_USER_INFO = BASE_URL + "/user/info";
	public static readonly string URL_USER_SETUP = BASE_URL + "/user/setup";
	public static readonly string URL_USER_UPDATE = BASE_URL + "/user/update";
	public static readonly string URL_USER_TUTORIAL = BASE_URL + "/user/tutorial";
	public static readonly string URL_USER_COLLECT = BASE_URL + "/user/collect";
	public static readonly string URL_USER_HERO = BASE_URL + "/user/hero";
	public static readonly string URL_USER_PURCHASE = BASE_URL + "/user/purchase";
	public static readonly string URL_USER_BIRTHDAY = BASE_URL + "/user/birthday";
	public static readonly string URL_AD_REWARD = BASE_URL + "/ad/reward";
	public static readonly string URL_ENTITY = BASE_URL + "/entity";

	// stage / efc / pvp
	public static readonly string URL_STAGE_START = BASE_URL + "/stage/start";
	public static readonly string URL_STAGE_END = BASE_URL + "/stage/end";
	public static readonly string URL_STAGE_REDRAW = BASE_URL + "/stage/redraw";
	public static readonly string URL_EFC_START = BASE_URL + "/efc/start";
	public static readonly string URL_EFC_END = BASE_URL + "/efc/end";
	public static readonly string URL_EFC_RESET = BASE_URL + "/efc/reset";
	public static readonly string URL_PVP_ENEMY = BASE_URL + "/pvp/enemy";
	public static readonly string URL_PVP_START = BASE_URL + "/pvp/start";
	public static readonly string URL_PVP_END = BASE_URL + "/pvp/end";
	public static readonly string URL_PVP_SLOT_CHANGE = BASE_URL + "/pvp/slotChange";

	// product
	public static readonly string URL_PRODUCT_BUY = BASE_URL + "/product/buy";
	public static readonly string URL_PRODUCT_DELIVERY = BASE_URL + "/product/delivery";
	public static readonly string URL_PRODUCT_COUPON = BASE_URL + "/product/coupon";
	public static readonly string URL_PVPPRODUCT_BUY = BASE_URL + "/pvpProduct/buy";

	// unit / rune / hero / slot / tactic
	public static readonly string URL_SLOT_CHANGE = BASE_URL + "/slot/change";
	public static readonly string URL_TACTIC_UP = BASE_URL + "/tactic/up";
	public static readonly string URL_UNIT_DRAW = BASE_URL + "/unit/draw";
	public static readonly string URL_UNIT_REINFOCE = BASE_URL + "/unit/reinforce";
	public static readonly string URL_UNIT_COMBINE = BASE_URL + "/unit/combine";
	public static readonly string URL_UNIT_SELL = BASE_URL + "/unit/sell";
	public static readonly string URL_RUNE_DRAW = BASE_URL + "/rune/draw";
	public static readonly string URL_RUNE_REINFOCE = BASE_URL + "/rune/reinforce";
	public static readonly string URL_RUNE_COMBINE = BASE_URL + "/rune/combine";
	public static readonly string URL_RUNE_SELL = BASE_URL + "/rune/sell";
	public static readonly string URL_HERO_RUNE = BASE_URL + "/hero/rune";

	// message / mission / achievement
	public static readonly string URL_MESSAGE_ACCEPT = BASE_URL + "/message/accept";
	public static readonly string URL_MESSAGE_ACCEPT_ALL = BASE_URL + "/message/acceptAll";
	public static readonly string URL_MESSAGE_FRIEND = BASE_URL + "/message/friend";
	public static readonly string URL_MISSION_ACCEPT = BASE_URL + "/mission/accept";
	public static readonly string URL_ACHIEVEMENT_ACCEPT = BASE_URL + "/achievement/accept";

	// friend
	public static readonly string URL_FRIEND_SUGGEST = BASE_URL + "/friend/suggest";
	public static readonly string URL_FRIEND_SOCIAL = BASE_URL + "/friend/social";
	public static readonly string URL_FRIEND_FIND = BASE_URL + "/friend/find";
	public static readonly string URL_FRIEND_REQUEST = BASE_URL + "/friend/request";
	public static readonly string URL_FRIEND_ADD = BASE_URL + "/friend/add";
	public static readonly string URL_FRIEND_ACCEPT = BASE_URL + "/friend/accept";
	public static readonly string URL_FRIEND_DELETE = BASE_URL + "/friend/delete";

	private static string ReadBaseUrl()
	{
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (string.IsNullOrEmpty(url))
			url = "http://127.0.0.1:5080";
		return url.TrimEnd('/');
	}
}
