using UnityEngine;
using System.Collections.Generic;
using NE.Hsp;

// 구매관리 관련 API
public class HSPPayment {

	/// <summary>
	/// A Purchase call reports its outcome only through this callback; the bool that Purchase
	/// returns carries no result.
	/// </summary>
	public interface HSPPurchaseCB {
		//흐름완료 통지
		void OnPurchase(HSPResult result);
	}
	
	// 상품정보 획득
	public interface HSPProductInfosCB {
		void onProductInfos(List<HSPPaymentProductInfo> productInfos, HSPResult result);
	}

	public interface HSPStoreProductInfoCB {
		void onProductInfos(List<StoreProductInfo> storeProductInfoList);
	}
	
    public interface HSPGoogleProductInfoCB
    {
       void onProductInfos(List<GoogleProductInfo> googleProductInfoList);
    }

	public interface HSPGoogleSubscriptionInfoCB {
		void OnSubscriptionInfo (List<GoogleSubscriptionInfo> infoList);
	}

	/**
	* 흐름 시작
	* 
	* @param productId 상품ID
	* @param callback callback
	* @return Boolean
	*/
	public static bool Purchase(string productId, HSPPurchaseCB callback)
	{
		// Each overload passes its own selector ahead of its arguments, so keep each selector
		// paired with the argument list it has now.
		HspNativeBridge.PurchaseCall(0, callback, productId);
			
		// Always true, even if the purchase later fails; read the real outcome in OnPurchase.
		return true;
	}
		
	/**
	* 흐름 시작
	* 
	* @param productId 상품ID
	* @param receiverMemberNo 받을 사람 회원번호
	* @param callback callback
	* @return Boolean
	*/
	public static bool Purchase(string productId, long receiverMemberNo, HSPPurchaseCB callback)
	{
		HspNativeBridge. PurchaseCall(1, callback, productId, receiverMemberNo);
			
		return true;
	}
		
	/**
	* 흐름 시작
	* 
	* @param productId 상품ID
	* @param data 부가정보입력
	* @param callback callback
	* @return Boolean
	*/
	public static bool Purchase(string productId, string data, HSPPurchaseCB callback)
	{
		HspNativeBridge.PurchaseCall(2, callback, productId, data);
			
		return true;
	}
		
	/**
	* 상품정보 획득
	* 
	* @param callback callback
	*/
	public static void LoadProductInfos(HSPProductInfosCB callback)
	{
		HspNativeBridge.PurchaseCall(3, callback);
	}	
		
	/**
	* 이전결제정보 획득
	* 
	* @return string
	*/
	public static string GetPurchaseInfo() {
		// Unlike the PurchaseCall methods, the PurchaseGet reads return their value directly
		// rather than through a callback.
		return HspNativeBridge.PurchaseGet<string>(0);
	}

	/**
	* 상품정보 획득 (iOS11 Storekit2 변경)
	*
	* @param productIdList 상품ID목록
	* @param callback callback
	*/
	public static void LoadStoreProductInfos(List<string> productIdList, HSPStoreProductInfoCB callback)
	{

	}

	/**
	* 상품정보 획득
	*
	* @param productIdList 상품ID목록
	* @param callback callback
	*/
	public static void LoadGoogleIabProductInfos(List<string> productIdList, HSPGoogleProductInfoCB callback)
	{
		// The list is forwarded as given, and the results arrive on onProductInfos as
		// GoogleProductInfo entries.
		HspNativeBridge.PurchaseCall(4, callback, productIdList);
	}

	/**
	* 후불충전 결제
	*
	* @param productIdList 상품ID목록
	* @param callback callback
	*/
	public static void Redeem(List<string> productIdList, HSPCore.ResultDelegate callback)
	{
		HspNativeBridge.PurchaseCall(5, callback, productIdList);
	}
	
	/**
	* 정기구독 정보 획득
	*
	* @param callback callback
	*/
	public static void LoadGoogleSubscriptionInfo (HSPGoogleSubscriptionInfoCB callback) {
		HspNativeBridge.PurchaseCall(7, callback);
	}

	/**
	* 잔여금액 획득
	*
	* @param itemGroup 아이템그룹
	* @param callback callback
	*/
	public static void RequestAvailableAmount (string itemGroup, HSPCore.DataDelegate<long> callback) {
		HspNativeBridge.PurchaseCall(8, callback, itemGroup);
	}

	/**
	* 후불충전결제 방송 확인
	* <br>
	* 해당 메소드는 Android에서만 사용하실 수 있습니다.
	* 
	* @return boolean
	*/
	public static bool IsReceivedRedeemBroadcast () {
		return HspNativeBridge.PurchaseGet<bool>(1);
	}

	/**
	* 정산서비스 종료
	*/
	public static bool ClosePaymentService () {
		return HspNativeBridge.PurchaseGet<bool>(2);
	}

	/**
	* 도박성 게임 여부 획득<br>
	* return 도박성게임 여부 (true - 도박성 있음, false - 도박성 없음)
	*/
	public static bool IsGambling () {
		return HspNativeBridge.PurchaseGet<bool>(4);
	}

	/**
	* 도박성 게임여부 설정<br>
	* 목록 간편 결제를 사용하는게임만 해당됩니다.
	*/
	public static void SetGambling (bool gameblingOption) {
		// No callback is passed, so the caller gets no confirmation; read the flag back with
		// IsGambling.
		HspNativeBridge.PurchaseCall(9, null, gameblingOption);
	}

	/**
	 * 정액제 구독 결제
	 *
	 * @param callback callback
	 */
	public static void SubscriptionTransactions (HSPCore.DataDelegate<List<string>> callback) {

	}

	/**
	 * 정액제 구독 갱신 알림 등록
	 *
	 * @param callback callback
	 */
	public static void SetSubscriptionNotification (HSPCore.DataDelegate<List<string>> callback) {

	}

	/**
	 * 회원번호 결제
	 *
	 * @param callback callback
	 */
	public static void RequestMemberNOsForSubscription (HSPCore.DataDelegate<Dictionary<string, long>> callback) {

	}

	/**
	 * 트랜젝션의 회원번호 획득
	 *
	 * @param callback callback
	 */
	public static void RequestMemberNOsForSubscriptionTransactionIDs (List<string> transactionIDs, HSPCore.DataDelegate<Dictionary<string, long>> callback) {

	}
	
}
