using UnityEngine;
using System;
using System.Collections.Generic;
using NE.Hsp;

/*
BUDDY 메세지 및 패킷 전송. FROM 자신, TO 특정 유저 BUDDY 간의 텍스트 메세지 또는 패킷을 주고 받을 수 있도록 제공
*/
public class HSPMessage: IDisposable
{

    /// <summary>
    /// Same handle scheme as HSPAchievement: one index for the Java object and the bridge release.
    /// </summary>
    private int _index;
    private AndroidJavaObject jo;

    public HSPMessage(int index)
    {
        _index = index;
        jo = new AndroidJavaObject("com.evlerel.hsp.deprecated.HspMessage",_index);
    }

    /*
    * 쪽지 content type
    */
    public enum HSPMessageContentType
    {
       /// <summary>
       /// Values must match the int returned by getContentType, which is cast straight to this
       /// enum.
       /// </summary>
       HSP_MESSAGECONTENTTYPE_TEXT = 0, /* Type of text */
       HSP_MESSAGECONTENTTYPE_IMAGE = 1 /* Type of image (disable)*/
    }

    public static void AddPushNotificationReceiveListener(HSPReceivePushNotificationListener listener)
    {
        // Listeners go into a shared static set in HSPEventListener. This class only adds to it.
        HSPEventListener.sReceivePushNotificationListenerSet.Add(listener);
    }

    public static void SendPushNotification(long memberNo, string message, Dictionary<string, string> data, HSPSendPushNotificationCB callback)
    {
        // A memberNo below 1 or an empty message fails locally: callback gets INVALID_PARAMETER at
        // once and nothing reaches the native side. callback must be non-null on this path.
        if (memberNo < 1 || string.IsNullOrEmpty(message))
        {
            HSPResult result = new HSPResult("HSPSERVICE", HSPResult.HSPResultCode.HSP_RESULT_CODE_INVALID_PARAMETER, 0, "Failed to send push notification. Invalid parameter.");
            callback.OnPushNotificationSend(result);
            return;
        }

        // data is forwarded as given, including null.
        HspNativeBridge.UtilCall(8, callback, memberNo, message, data);
    }

    public static void SetPushNotification(bool enable, HSPSetPushNotificationCB callback)
    {
        HspNativeBridge.UtilCall(9, callback, enable);
    }


    public static bool IsEnablePushNotification()
    {
        // Read synchronously through UtilGet; there is no callback.
        return HspNativeBridge.UtilGet<bool>(8);
    }


    [Obsolete("AlertAdPushAgreement() is deprecated.")]
    public static void AlertAdPushAgreement(Action<bool, bool, HSPResult> callback)
    {
        HspNativeBridge.UtilCall(26, callback);
    }

    public static void SetAdPushAgreement(bool agreedAd, bool agreedNight, bool useResultUI, Action<bool, bool, HSPResult> callback)
    {
        // Uses an Action taking two bools and the result instead of a callback interface.
        HspNativeBridge.UtilCall(27, callback, agreedAd, agreedNight, useResultUI);
    }

    public static void GetAdPushAgreement(Action<bool, bool, HSPResult> callback)
    {
        HspNativeBridge.UtilCall(28, callback);
    }

    /// <summary>
    /// Same release order as HSPAchievement: bridge entry first, then the Java proxy.
    /// </summary>
    public void Dispose()
    {
        HspNativeBridge.ReleaseObject(_index);
        jo.Dispose();
    }

    /* 
     * [DEPRECATED] 메세지 번호
     */
    [Obsolete ("GetMessageNo is deprecated.")]
    public long GetMessageNo()
    {
        return jo.Call<long>("getMessageNo");
    }

    /*
     * [DEPRECATED] 보낸이의 멤버 번호
     */
    [Obsolete("GetSenderMemberNo is deprecated.")]
    public long GetSenderMemberNo()
    {
        return jo.Call<long>("getSenderMemberNo");
    }

    /*
    * [DEPRECATED] 받는 이의 멤버 번호
    */
    [Obsolete("GetReceiverMemberNo is deprecated.")]
    public long GetReceiverMemberNo()
    {
        return jo.Call<long>("getReceiverMemberNo");
    }

    /*
    * [DEPRECATED] 등록 시 지정한 메시지 타입
    */
    [Obsolete("GetContentType is deprecated.")]
    public HSPMessageContentType GetContentType()
    {
        // The cast does no range check; an int other than 0 or 1 becomes an unnamed enum value.
        return (HSPMessageContentType)jo.Call<int>("getContentType");
    }

    /*
    * [DEPRECATED] 메시지 내용
    */
    [Obsolete("GetContent is deprecated.")]
    public string GetContent()
    {
        return jo.Call<string>("getContent");
    }

    /*
    * [DEPRECATED] 보낸 시각
    */
    [Obsolete("GetSendedDate is deprecated.")]
    public DateTime GetSendedDate()
    {
        string strDate = null;

        strDate = jo.Call<string>("getSentDate");
        // A null or empty string gives DateTime.MinValue. Otherwise the string must be exactly 14
        // digits in yyyyMMddHHmmss form, or ParseExact throws FormatException. A null provider
        // means the current culture.
        return string.IsNullOrEmpty(strDate) ? DateTime.MinValue : DateTime.ParseExact(strDate, "yyyyMMddHHmmss", null);
    }

    /*
    * [DEPRECATED] 쪽지를 보낸 사람이 개발사(관리자)인지 여부
    */
    [Obsolete("IsSenderAdmin is deprecated.")]
    public bool IsSenderAdmin()
    {
        return jo.Call<bool>("isSenderAdmin");
    }

    /*
    * [DEPRECATED] 쪽지를 받는 사람이 개발사(관리자)인지 여부
    */
    [Obsolete("IsReceiverAdmin is deprecated.")]
    public bool IsReceiverAdmin()
    {
        return jo.Call<bool>("isReceiverAdmin");
    }

    /*
    * [DEPRECATED] 받은 메시지. server에 최초 요청 시는 messageNo=0, count=45 일로 요청하여 새로운 쪽지 가져옴.
    */
    [Obsolete("LoadMessagesFromMessageNo is deprecated.")]
    public static void LoadMessagesFromMessageNo(long messageNo, int count, HSPLoadMessagesCB callback)
    {
        HspNativeBridge.MsgCall(0, callback, messageNo, count);
    }

    /*
    * [DEPRECATED] 읽지 않은 쪽지 개수 얻기(메시지전송 버튼상단에 New 표시에 활용).
    */
    [Obsolete("QueryNewMessageCount is deprecated.")]
    public static void QueryNewMessageCount(HSPQueryNewMessageCountCB callback)
    {
        HspNativeBridge.MsgCall(1, callback);
    }

    /*
    * [DEPRECATED] 읽지 않은 공지 쪽지 개수 얻기(공지아이콘 NEW 표시에 활용)
    */
    [Obsolete("QueryNewNoticeCount is deprecated.")]
    public static void QueryNewNoticeCount(HSPQueryNewNoticeCountCB callback)
    {
        HspNativeBridge.MsgCall(2, callback);
    }

    /*
    * [DEPRECATED] 쪽지 보내기
    */
    [Obsolete("SendTextMessage is deprecated.")]
    public static void SendTextMessage(long memberNo, string text, HSPSendTextMessageCB callback)
    {
        HspNativeBridge.MsgCall(3, callback, memberNo, text);
    }

    /*
      * [DEPRECATED] 게임 내 사용자 간 통신.
      * 서비스 상태에 따라 전송에 실패할 수 있어 deprecated 되었습니다.
      */
    [Obsolete("SendPacket is deprecated.")]
    public static void SendPacket(long memberNo, int type, byte[] data, HSPSendPacketCB callback)
    {
      // Bypasses MsgCall and calls the Java class directly; a null callback yields id -1.
      int id = HSPCallbackHandler.RegisterCallback(callback);
        using (var jc = new AndroidJavaClass("com.evlerel.hsp.deprecated.HspMessage"))
        {
           // The byte array is handed to Java as given; no size check is made here.
           jc.CallStatic("hspSendPacket", memberNo, type, data, id);
        }
    }


    /*
    * [DEPRECATED] 쪽지 받기 리스너
    */
    [Obsolete("AddMessageReceiveListener is deprecated.")]
    public static void AddMessageReceiveListener(HSPReceiveMessageListener listener)
    {
      HSPEventListener.sReceiveMessageListenerSet.Add(listener);
    }

    /*
    * [DEPRECATED] 패킷 받기(게임 연동) 리스너
    */
    [Obsolete("AddPacketReceiveListener is deprecated.")]
    public static void AddPacketReceiveListener(HSPReceivePacketListener listener)
    {
      HSPEventListener.sReceivePacketListenerSet.Add(listener);
    }

    /*
    * HSPMessage.LoadMessagesFromMessageNo() 의 콜백 함수
    */
    public interface HSPLoadMessagesCB
    {
      void OnMessagesLoad(List<HSPMessage> messages, HSPResult result);
    }

    /*
    * HSPMessage.QueryNewMessageCount() 의 콜백 함수
    */
    public interface HSPQueryNewMessageCountCB
    {
      void OnNewMessageCountReceive(int messageCount, HSPResult result);
    }

    /*
    * HSPMessage.QueryNewNoticeCount() 의 콜백 함수
    */
    public interface HSPQueryNewNoticeCountCB
    {
      void OnNewNoticeCountReceive(int noticeCount, HSPResult result);
    }

    /*
    * HSPMessage.SendTextMessage() 의 콜백 함수
    */
    public interface HSPSendTextMessageCB
    {
      void OnMessageSend(HSPMessage message, HSPResult result);
    }

    /*
    * HSPMessage.SendPacket() 의 콜백 함수
    */
    public interface HSPSendPacketCB
    {
      void OnPacketSend(HSPResult result);
    }

    /*
    * HSPMessage.AddMessageReceiveListener() 의 콜백 함수
    */
    public interface HSPReceiveMessageListener
    {
      void OnMessageReceive(HSPMessage message);
    }
  
    /*
    * HSPMessage.AddPacketReceiveListener() 의 콜백 함수
    */
    public interface HSPReceivePacketListener
    {
      void OnPacketReceive(int gameNo, int type, long senderMemberNo, byte[] data);
    }
    public interface HSPReceivePushNotificationListener
    {
      void OnPushNotificationReceive(Dictionary<string, string> pushData);
    }

    public interface HSPSendPushNotificationCB
    {
      void OnPushNotificationSend(HSPResult result);
    }

    public interface HSPSetPushNotificationCB
    {
      void OnPushNotificationSet (HSPResult result);
    }
}
