using System;
using System.Collections.Generic;
using UnityEngine;

// ストア課金: 購入は HSPPayment に任せる。商品情報は起動時に HSPPayment.LoadProductInfos で読んでおく。
public class BillingManager : SA_Singleton<BillingManager>, HSPPayment.HSPPurchaseCB, HSPPayment.HSPProductInfosCB
{
	private Action<bool, string> m_buyCallback;
	private List<HSPPaymentProductInfo> m_productInfos = new List<HSPPaymentProductInfo>();

	private void Start()
	{
		HSPPayment.LoadProductInfos(this);
	}

	// productId (ストアの商品 ID) を購入する。callback(成功したか, HSP の結果メッセージ)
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
