using System;
using System.Collections.Generic;
using UnityEngine;

// 스토어 결제: 구매는 HSPPayment 에 맡긴다. 상품 정보는 시작할 때 HSPPayment.LoadProductInfos 로 읽어 둔다.
public class BillingManager : SA_Singleton<BillingManager>, HSPPayment.HSPPurchaseCB, HSPPayment.HSPProductInfosCB
{
	private Action<bool, string> m_buyCallback;
	private List<HSPPaymentProductInfo> m_productInfos = new List<HSPPaymentProductInfo>();

	private void Start()
	{
		HSPPayment.LoadProductInfos(this);
	}

	// productId (스토어 상품 ID) 를 구매한다. callback(성공 여부, HSP 결과 메시지)
	public void BuyItem(string productId, Action<bool, string> callback)
	{
		m_buyCallback = callback;
		HSPPayment.Purchase(productId, this);
	}

	public HSPPaymentProductInfo GetProductDetailInfo(string productId)
	{
		foreach (HSPPaymentProductInfo info in m_productInfos)
		{
			if (info != null && info.GetProductID() == productId)
				return info;
		}
		return null;
	}

	public void OnPurchase(HSPResult result)
	{
		Action<bool, string> callback = m_buyCallback;
		m_buyCallback = null;
		Debug.Log("BillingManager.OnPurchase : " + result.GetMessage());
		if (callback != null)
			callback(result.IsSuccess(), result.GetMessage());
	}

	public void onProductInfos(List<HSPPaymentProductInfo> productInfos, HSPResult result)
	{
		if (result != null && result.IsSuccess() && productInfos != null)
			m_productInfos = productInfos;
	}
}
