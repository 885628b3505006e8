/*
 * Exposes static entry points for social queries: each one forwards a fixed action code, the
 * caller's callback and its arguments in order to HspNativeBridge, and returns nothing. Any reply
 * therefore reaches the caller through the callback interface passed in. The three current methods
 * go through SocialCall with SocialAction codes, while the members marked Obsolete use a separate
 * _SocialCall/_SocialAction path. The nested interfaces define the callback shapes, each pairing
 * its payload with an HSPResult. No state is kept, so calls can be made in any order.
 */
using System;
using System.Collections.Generic;

using NE.Hsp;

/// <summary>
/// HSPSocial delegate.
/// </summary>
public class HSPSocial
{
    /// <summary>
    /// LoadFriends sends these values as ints, so the implicit numbering matters: FACEBOOK is 0,
    /// GOOGLE_PLUS is 1 and APPLE_GAMECENTER is 2. Inserting or reordering members changes the
    /// value sent for every member after the change.
    /// </summary>
    public enum GlobalIdp
    {
        FACEBOOK = 0,
        GOOGLE_PLUS,
        APPLE_GAMECENTER
    };

    #region inner class
    /// <summary>
    /// Reply shape for QueryIdpIds: keyed by member number (long), with the id string as the value.
    /// This is the reverse of HSPQueryHSPMemberNosCB.
    /// </summary>
    public interface HSPQueryIdpIdsCB
    {
        void onOauthIDsReceive(Dictionary<long, string> oauthIDMap, HSPResult result);
    }

    /// <summary>
    /// Reply shape for QueryHSPMemberNos: keyed by the id strings that were passed in, each mapped
    /// to a member number.
    /// </summary>
    public interface HSPQueryHSPMemberNosCB
    {
        void onHSPMemberNosReceive(Dictionary<string, long> memberNoMap, HSPResult result);
    }

    /// <summary>
    /// Reply shape for LoadFriends. Each SocialFriendProfile wraps a native object index that only
    /// its Dispose releases, so receivers should dispose the profiles once they are done with them.
    /// </summary>
    public interface HSPLoadFriendsCB
    {
        void onCompletion(List<SocialFriendProfile> friendProfileList, HSPResult result);
    }
    #endregion

    /// <summary>
    /// Every member is static, so an instance carries nothing; this constructor only makes creating
    /// one possible.
    /// </summary>
    public HSPSocial() { }

    #region pubiic static methods
    /// <summary>
    /// Queries the HSP member nos.
    /// </summary>
    /// <param name="idpIdList">Idp identifier list.</param>
    /// <param name="callback">Callback.</param>
	public static void QueryHSPMemberNos(List<string> idpIdList, HSPQueryHSPMemberNosCB callback)
    {
        // The list is forwarded as a single argument after the callback. Nothing here checks for a
        // null or empty list, so that case is left to the bridge.
        HspNativeBridge.SocialCall(HspNativeBridge.SocialAction.QUERY_HSP_MEMBER_NO, callback, idpIdList);
    }

    /// <summary>
    /// Queries the idp identifier.
    /// </summary>
    /// <param name="memberNoList">Member no list.</param>
    /// <param name="callback">Callback.</param>
	public static void QueryIdpIds(List<long> memberNoList, HSPQueryIdpIdsCB callback)
    {
        // Mirrors QueryHSPMemberNos in reverse: member numbers go out under QUERY_OAUTH_ID, and
        // the callback expects ids keyed by member number.
        HspNativeBridge.SocialCall(HspNativeBridge.SocialAction.QUERY_OAUTH_ID, callback, memberNoList);
    }

    /// <summary>
    /// Loads the friends.
    /// </summary>
    /// <param name="globalIdp">Global idp.</param>
    /// <param name="index">Index.</param>
    /// <param name="count">Count.</param>
    /// <param name="callback">Callback.</param>
	public static void LoadFriends(GlobalIdp globalIdp, int index, int count, HSPLoadFriendsCB callback)
    {
		// Arguments are passed by position as provider code, start index and count. For example,
		// GOOGLE_PLUS with index 0 and count 20 sends 1, 0, 20. Neither index nor count is
		// range-checked here.
		HspNativeBridge.SocialCall(HspNativeBridge.SocialAction.LOAD_FRIENDS, callback, (int)globalIdp, index, count);
    }

    /// <summary>
    /// Obsolete with false produces a compiler warning rather than an error, so existing callers
    /// still build. This member and those below dispatch through _SocialCall and _SocialAction
    /// rather than SocialCall.
    /// </summary>
    [Obsolete("FollowMembers is deprecated.", false)]
    public static void FollowMembers(List<long> memberNos, HSPFollowMembersCB callback)
    {
        HspNativeBridge._SocialCall(HspNativeBridge._SocialAction.FOLLOW_MEMBERS, callback, memberNos);
    }

    [Obsolete("BlockMembers is deprecated.", false)]
    public static void BlockMembers(List<long> memberNos, HSPBlockMembersCB callback)
    {
        HspNativeBridge._SocialCall(HspNativeBridge._SocialAction.BLOCK_MEMBERS, callback, memberNos);
    }

    [Obsolete("UnfollowMembers is deprecated.", false)]
    public static void UnfollowMembers(List<long> memberNos, HSPUnfollowMembersCB callback)
    {
        HspNativeBridge._SocialCall(HspNativeBridge._SocialAction.UNFOLLOW_MEMBERS, callback, memberNos);
    }

    [Obsolete("UnblockMembers is deprecated.", false)]
    public static void UnblockMembers(List<long> memberNos, HSPUnblockMembersCB callback)
    {
        HspNativeBridge._SocialCall(HspNativeBridge._SocialAction.UNBLOCK_MEMBERS, callback, memberNos);
    }

    [Obsolete("QueryFollowingMemberCount is deprecated.", false)]
    public static void QueryFollowingMemberCount(HSPQueryFollowingMemberCountCB callback)
    {
        HspNativeBridge._SocialCall(HspNativeBridge._SocialAction.QUERY_FOLLOWING_MEMBER_COUNT, callback);
    }

    [Obsolete("QueryBlockingMemberCount is deprecated.", false)]
    public static void QueryBlockingMemberCount(HSPQueryBlockingMemberCountCB callback)
    {
        HspNativeBridge._SocialCall(HspNativeBridge._SocialAction.QUERY_BLOCKING_MEMBER_COUNT, callback);
    }

    /// <summary>
    /// The paging pattern for the deprecated list queries: index and count are forwarded unchanged
    /// after the callback, with any leading filter (game number or nickname) placed before them.
    /// </summary>
    [Obsolete("QueryFollowingMembers is deprecated.", false)]
    public static void QueryFollowingMembers(int index, int count, HSPQueryFollowingMembersCB callback)
    {
        HspNativeBridge._SocialCall(HspNativeBridge._SocialAction.QUERY_FOLLOWING_MEMBERS, callback, index, count);
    }

    [Obsolete("QueryBlockingMembers is deprecated.", false)]
    public static void QueryBlockingMembers(int index, int count, HSPQueryBlockingMembersCB callback)
    {
        HspNativeBridge._SocialCall(HspNativeBridge._SocialAction.QUERY_BLOCKING_MEMBERS, callback, index, count);
    }

    [Obsolete("QueryFollowers is deprecated.", false)]
    public static void QueryFollowers(int index, int count, HSPQueryFollowersCB callback)
    {
        HspNativeBridge._SocialCall(HspNativeBridge._SocialAction.QUERY_FOLLOWERS, callback, index, count);
    }

    [Obsolete("QueryMembersRecommended is deprecated.", false)]
    public static void QueryMembersRecommended(int gameNo, int index, int count, HSPQueryMembersRecommendedCB callback)
    {
        HspNativeBridge._SocialCall(HspNativeBridge._SocialAction.QUERY_MEMBERS_RECOMMENDED, callback, gameNo, index, count);
    }

    [Obsolete("QueryMembersWithNickname is deprecated.", false)]
    public static void QueryMembersWithNickname(string nickname, int index, int count, HSPQueryMembersWithNicknameCB callback)
    {
        HspNativeBridge._SocialCall(HspNativeBridge._SocialAction.QUERY_MEMBERS_WITH_NICKNAME, callback, nickname, index, count);
    }

    [Obsolete("QueryMembersPlayedGame is deprecated.", false)]
    public static void QueryMembersPlayedGame(int gameNo, int index, int count, HSPQueryMembersPlayedGameCB callback)
    {
        HspNativeBridge._SocialCall(HspNativeBridge._SocialAction.QUERY_MEMBERS_PLAYED_GAME, callback, gameNo, index, count);
    }

    [Obsolete("QueryFollowingMembersPlayedGame is deprecated.", false)]
    public static void QueryFollowingMembersPlayedGame(int gameNo, int index, int count, HSPQueryFollowingMembersPlayedGameCB callback)
    {
        HspNativeBridge._SocialCall(HspNativeBridge._SocialAction.QUERY_FOLLOWING_MEMBERS_PLAYED_GAME, callback, gameNo, index, count);
    }

    /// <summary>
    /// The phone numbers and name are forwarded as given, in sender, receiver, name order; no
    /// format checks happen here.
    /// </summary>
    [Obsolete("SendRecommendingSMS is deprecated.", false)]
    public static void SendRecommendingSMS(string senderPhoneNo, string receiverPhoneNo, string receiverName, HSPSendRecommendingSMSCB callback)
    {
        HspNativeBridge._SocialCall(HspNativeBridge._SocialAction.SEND_RECOMMENDING_SMS, callback, senderPhoneNo, receiverPhoneNo, receiverName);
    }

    [Obsolete("SendRecommendingEmail is deprecated.", false)]
    public static void SendRecommendingEmail(string senderEmail, string receiverEmail, HSPSendRecommendingEmailCB callback)
    {
        HspNativeBridge._SocialCall(HspNativeBridge._SocialAction.SEND_RECOMMENDING_EMAIL, callback, senderEmail, receiverEmail);
    }


    #region Callback interface
    public interface HSPFollowMembersCB
    {
        void OnMembersFollow(List<long> memberNos, HSPResult result);
    }

    public interface HSPBlockMembersCB
    {
        void OnMembersBlock(List<long> memberNos, HSPResult result);
    }

    public interface HSPUnfollowMembersCB
    {
        void OnMembersUnfollow(HSPResult result);
    }

    public interface HSPUnblockMembersCB
    {
        void OnMembersUnblock(HSPResult result);
    }

    /// <summary>
    /// This interface and HSPQueryBlockingMemberCountCB declare the same OnMemberCountReceive
    /// signature. One class implementing both would route both replies to a single method unless it
    /// uses explicit interface implementation.
    /// </summary>
    public interface HSPQueryFollowingMemberCountCB
    {
        void OnMemberCountReceive(int count, HSPResult result);
    }

    public interface HSPQueryBlockingMemberCountCB
    {
        void OnMemberCountReceive(int count, HSPResult result);
    }

    /// <summary>
    /// The same OnMembersReceive(List&lt;long&gt;, HSPResult) signature recurs in several
    /// interfaces below, so the same explicit-implementation caution applies when one class serves
    /// more than one query.
    /// </summary>
    public interface HSPQueryFollowingMembersCB
    {
        void OnMembersReceive(List<long> memberNos, HSPResult result);
    }

    public interface HSPQueryBlockingMembersCB
    {
        void OnMembersReceive(List<long> memberNos, HSPResult result);
    }

    public interface HSPQueryFollowersCB
    {
        void OnMembersReceive(List<long> memberNos, HSPResult result);
    }

    public interface HSPQueryMembersRecommendedCB
    {
        void OnMembersReceive(List<long> memberNos, HSPResult result);
    }

    public interface HSPQueryMembersWithNicknameCB
    {
        void OnMembersReceive(List<long> memberNos, HSPResult result);
    }

    public interface HSPQueryMembersWithPhoneNoCB
    {
        void OnMembersReceive(Dictionary<string, long> memberNoMap, HSPResult result);
    }

    public interface HSPQueryMembersPlayedGameCB
    {
        void OnMembersReceive(List<long> memberNos, HSPResult result);
    }

    public interface HSPQueryFollowingMembersPlayedGameCB
    {
        void OnMembersReceive(List<long> memberNos, HSPResult result);
    }

    public interface HSPSendRecommendingSMSCB
    {
        void OnSMSSend(HSPResult result);
    }

  	public interface HSPSendRecommendingEmailCB
    {
        void OnEmailSend(HSPResult result);
    }

    public interface HSPQueryFollowingMemberIDsCB
    {
        void OnMemberIDsReceive(List<long> memberNos, List<string> idpIds, HSPResult result);
    }
    #endregion
    #endregion
}
