using UnityEngine;
using System;
using System.Collections.Generic;
using NE.Hsp;

public class HSPUtil {
 /*
 * SDK 버전을 알려준다. [Utility AP]
 */
 public static string HSPUnitySdkVersion
 {
    get
    {
        return HSPUnityPlugin.Version;
    }
 }

 /*
 * SDK 버전을 알려준다. [Utility AP]
 */
 public static string HSPNativeSdkVersion
 {
     get
     {
         return HspNativeBridge.UtilGet<string>(0);
     }
 }

 /*
  * 단말에 설정된 언어정보를 <a href="http://www.loc.gov/standards/iso639-2/php/code_list.php"> ISO 표준 3자리 언어코드 </a>로 알려준다. [Utility AP]
  */
 public static string GetSystemLanguageCode()
 {
     return HspNativeBridge.UtilGet<string>(2);
 }

 /*
  * 단말에 설정된 지역정보를 <a href="http://www.microsoft.com/globaldev/reference/geoid.mspx"> ISO 표준 3자리 지역코드 </a>로 알려준다. [Utility API]
  */
 public static string GetCountryCode()
 {
     return HspNativeBridge.UtilGet<string>(3);
 }

 /*
  * 단말에 설정된 통신사 의 이름(SKT, KTF, LGT, QQQ등)을 알려준다. [Utility AP]
  */
 public static string GetCarrierName()
 {
     return HspNativeBridge.UtilGet<string>(4);
 }

 /*
 * 단말에 설정된 통신사의 코드를 알려준다. [Utility AP]
 */
 public static string GetCarrierCode()
 {
    return HspNativeBridge.UtilGet<string>(5);
 }

 /*
 * 회원 가입시 연령별 사용자 동의 화면을 띄어 회원 가입을 유도한다.[Utility API]
 * <br>
 * (ex 아이디에 휴대폰번호가 있는 지 체크되면서 휴대폰 번호 인증으로 넘어가기도 한다.)
 */
 public static void AlertViewWithAgeRequirement(HSPAlertViewWithAgeRequirementCB callback)
 {
    HspNativeBridge.UtilCall(2, callback);
 }

 /*
 * [DEPRECATED] 토스트 약관 동의
 */
 [Obsolete("AlertViewWithToastTerms() is deprecated. use ShowTermsView().")]
 public static void AlertViewWithToastTerms(HSPAlertViewWithToastTermsCB callback)
 {
    HspNativeBridge.UtilCall(4, callback);
 }

 /*
 * [Utility AP] - Android 전용
 * <br>
 * 단말의 주소록에서 정보 (이름, 전화번호)를 읽어온다. 지정한 index ~ (index+count -1) 사이의 정보를 알려준다.
 */
 public static void GetAddressBookInfos(int startIndex, int count, HSPAddressBookInfosCB callback)
 {
    HspNativeBridge.UtilCall(5, callback, startIndex, count);
 }

 /*
 * [Utility API] - Android 전용
 * <br>
 * 단말의 전화번호를 얻어온다.
 */
 public static void GetMyPhoneNumber(HSPCore.DataDelegate<string> callback)
 {
     HspNativeBridge.UtilCall(12, callback);
 }

 /*
 * [Utility API] - Android 전용
 * <br>
 * 단말에 등록된 전화번호를 등록한다.
 */
 public static void RegisterMyPhoneNumber(HSPCore.ResultDelegate callback)
 {
     HspNativeBridge.UtilCall(13, callback);
 }

 /*
 * [Utility API] - Android 전용
 * <br>
 * 핸드폰 주인 인증을 한다.
 */
 public static void ShowDevicePossessionWebView(HSPCore.ResultDelegate callback)
 {
     HspNativeBridge.UtilCall(14, callback);
 }

 /*
 * [Utility API] - Android 전용
 * <br>
 * 친구초대 SMS를 전달한다.
 */
 public static void SendSMSToPhoneNumber(string phoneNumber, string inviteMessage)
 {
     HspNativeBridge.UtilCall(15, null, phoneNumber, inviteMessage);
 }

 /*
 * [Utility API] - Android 전용
 * <br>
 * 단말의 주소록에서 개수를 얻어온다.
 */
 public static void GetAddressBookInfosCount(HSPCore.DataDelegate<int> callback)
 {
     HspNativeBridge.UtilCall(16, callback);
 }

 /*
 * [Utility API] - Android 전용
 * <br>
 * 멤버 번호를 이용하여 등록되어 있는 휴대폰 번호를 가져온다.
 */
 public static void GetRegisteredPhoneNumberByMemberNo(long memberNo, HSPCore.DataDelegate<string> callback)
 {
     HspNativeBridge.UtilCall(17, callback, memberNo);
 }


 /*
 * 자마넷의 이용 방법을 알려준다. [Utility API]
 * <br>
 * 현재 앱이 자마넷을 사용하는 앱이라면, 이용방법을 화면에 보여주고 자마넷을 사용하는 앱이 아니라면 Jamanet페이지로 이동하여 이용방법을 보여준다.
 */
 public static void JogaWebView(HSPJogaWebViewCB callback)
 {
    HspNativeBridge.UtilCall(3, callback);
 }

 /*
 * Drametor Auth 유효성 확인. [Utility API]
 */
 public static void CheckDrametorUserAuthValid(System.Action<HSPResult, string, bool> callback)
 {
     HspNativeBridge.UtilCall(6, callback);
 }

 public static string GetDrametorUserAuthValidUrl()
 {
     return HspNativeBridge.UtilGet<string>(6);
 }

 /*
 * Toast Auth 인증 유효성 확인. [Utility API]
 */
 public static void CheckToastUserAuthValid(System.Action<HSPResult, string, bool> callback)
 {
     HspNativeBridge.UtilCall(7, callback);
 }

 public static string GetToastUserAuthValidUrl(HSPToastAuthType certType)
 {
     string param = "TR";
     if (certType == HSPToastAuthType.PAYMENT_TYPE)
         param = "TP";

     return HspNativeBridge.UtilGet<string>(7, param); 
 }

 public static bool IsLaunchedFromPush()
 {
      return HspNativeBridge.UtilGet<bool>(9);
 }

 /*
 * [DEPRECATED] 현재 이 게임이 수행되고 있는 단말의 아이디.[Utility API]
 */
 [Obsolete("GetUniqueDeviceID() is deprecated.")]
 public static string GetUniqueDeviceID()
 {
    return HspNativeBridge.UtilGet<string>(1);
 }
#if UNITY_ANDROID
 public static bool CheckPermissions(List<string> permissions)
 {
      return HspNativeBridge.UtilGet<bool>(21, permissions);
 }

 public static void RequestPermissions(List<string> permissions, HSPCore.ResultDelegate callback)
 {
      HspNativeBridge.UtilCall(29, callback, permissions);
 }
public static void ShowTermsView(bool showAdPush, Action<bool> callback)
{
     HspNativeBridge.UtilCall(30, callback, showAdPush);
}
#endif

 /**
  * 주소록 개인 정보
  */
 public interface HSPAddressBookInfosCB
 {
    /**
    * 주소록 요청에 대한 응답
    *
    * @param addressBookPersonalInfos 주소록 리스트
    * @param result                   서버 응답 결과
    */
    void onReceive(List<HSPAddressBookPersonalInfo> addressBookPersonalInfos, HSPResult result);
 }

 /**
 * 게임의 이용등급
 */
 public enum HSPAgeRequirement
 {
     /**
     * 청소년이면서 법정대리인의 동의가 없는 경우
     */
     HSP_KID_NOT_PERMITTED_BY_PARENTS,
     /**
      * 청소년이면서 법정대리인의 동의가 있음
      */
     HSP_KID_PERMITTED_BY_PARENTS,
     /**
      * 성인
      */
     HSP_ADULT,
     /**
      * 이미 성인으로 인증됨
      */
     HSP_ALREADY_AUTHENTICATED_AS_ADULT
 }

 /*
 ** HSPAlertViewWithAgeRequirementCB
 *
 *  서버 콜백에 대한 delegate.
 */
 public interface HSPAlertViewWithAgeRequirementCB
 {
    void OnCheckResult(HSPAgeRequirement ageRequirement);
 }

 /*
 ** HSPAlertViewWithToastTermsCB
 *
 *  서버 콜백에 대한 delegate.
 */
 public interface HSPAlertViewWithToastTermsCB
 {
    void onCheckResult(bool isAgree);
 }


 /*
 ** HSPJogaResult
 *
 *  자마넷 이용 방법 알림의 결과
 */
 public enum HSPJogaResult
 {
     HSP_JOGA_AGREE, /* 동의 */
     HSP_JOGA_CANCELED, /* 취소 */
     HSP_JOGA_ALREADY_AGREED /* 이미 동의함 */
 }

 /*
 ** HSPJogaWebViewCB
 *
 *  이용 방법 알림 팝업의 결과 callback
 */
 public interface HSPJogaWebViewCB
 {
    void onResult(HSPJogaResult resultStatus);
 }

 public enum HSPToastAuthType
 {
    REAUTH_TYPE, /* 재인증 */
    PAYMENT_TYPE /* 결제 */
 }

}
