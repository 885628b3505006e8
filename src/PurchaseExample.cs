/*
 * Drives a debug screen for payment and item-delivery calls. Each frame OnGUI draws a scrollable
 * button column on the left and a text area on the right, and each button starts an HSPPayment or
 * HSPItemDelivery request with this object as the callback. Every callback, and the redeem
 * delegate, replaces textString, so the text area shows only the latest result. Item delivery
 * needs a set order: a successful Request item delivery stores the transaction id in deliveryTxId,
 * and Finish item delivery sends nothing until then. Escape or Back to main hands control back to
 * the HSPExample component on the same GameObject.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class PurchaseExample : MonoBehaviour, HSPPayment.HSPStoreProductInfoCB, HSPPayment.HSPGoogleProductInfoCB, HSPPayment.HSPProductInfosCB,
HSPPayment.HSPPurchaseCB, HSPItemDelivery.HSPRequestItemDeliveryCB

{
	/// <summary>
	/// Zero means no delivery request has succeeded yet. OnRequestItemDelivery sets it on success
	/// and nothing here resets it, so later Finish presses reuse the last id.
	/// </summary>
	private long deliveryTxId = 0;

	/// <summary>
	/// Scroll offset of the left menu column. It is fed back into BeginScrollView each frame and
	/// also moved by touch drags.
	/// </summary>
	private Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Text shown in the right-hand area. Each button result or callback replaces it with a new
	/// builder rather than appending to it.
	/// </summary>
	private StringBuilder textString = new StringBuilder();

	/// <summary>
	/// Default text shown in each product field until it is edited. Each field backs one section of
	/// the menu.
	/// </summary>
	private string purchaseProductId = "product_id";
	private string storeProductId = "product_id";
	private string googlePromoProductId = "product_id";

	/// <summary>
	/// Raw text from the two item-sequence fields. It is parsed to long only when Finish item
	/// delivery is pressed, and an empty field is skipped.
	/// </summary>
	private string itemSeq1 = string.Empty;
	private string itemSeq2 = string.Empty;

	void Awake()
	{
		// Starts disabled, so Unity runs neither Update nor OnGUI here until HSPExample enables
		// this component.
		enabled = false;
	}

	void Update()
	{
		// Escape switches back the same way as the Back to main button: HSPExample is re-enabled,
		// then this screen is disabled.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			GetComponent<HSPExample>().enabled = true;
			enabled = false;
		}
	}

	void OnGUI ()
	{
		HSPGUI.PresetGUI();

		GUILayout.Space(10);

		GUILayout.BeginHorizontal();


		GUILayout.BeginVertical();

		// A drag with the first finger scrolls the column by hand, adding its vertical delta to
		// the offset before BeginScrollView reads it.
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Moved) 
			{
				scrollPosition.y += Input.GetTouch(0).deltaPosition.y;
			} 
		}
		// The returned position includes any scrolling GUILayout handled itself, so it is stored
		// back for the next frame.
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.MinWidth(HSPGUI.MenuWidth));

		if (HSPGUI.Button("Back to main"))
		{
			GetComponent<HSPExample>().enabled = true;
			enabled = false;
		}

		GUILayout.Space(10);

		GUILayout.BeginVertical("Box");
		HSPGUI.LabelAndTextField("Product ID",ref purchaseProductId);
		if (HSPGUI.Button("Purchase"))
		{
			// Only the OnebuildforCN example type sends a userData string; any other type uses the
			// two-argument Purchase.
			if (GetComponent<HSPExample>().exampleType == HSPExample.ExampleType.OnebuildforCN)
			{
				// Stays null unless the market code matches one of the four cases below. The
				// checks are separate ifs, but one code can match at most one of them.
				string userData = null;

				// Hand-built JSON object. For CU it comes out as
				// {"roleName":"test_user","roleId":"1234"}, and the last pair has no trailing
				// comma so the object stays valid.
				if (HSPConfiguration.MarketCode == "CU")
				{
					userData = "{";
					userData += string.Format("\"{0}\":\"{1}\",", "roleName", "test_user");
					userData += string.Format("\"{0}\":\"{1}\"", "roleId", "1234");
					userData += "}";
				}
					
				if (HSPConfiguration.MarketCode == "CI")
				{
					userData = "{";
					userData += string.Format("\"{0}\":\"{1}\",", "roleName", "test_user");
					userData += string.Format("\"{0}\":\"{1}\"", "roleId", "1234");
					userData += "}";
				}

				// CX adds a level plus four fields written as empty strings, such as
				// "serverName":"". Only the last pair, balance, has no trailing comma.
				if (HSPConfiguration.MarketCode == "CX")
				{
					userData = "{";
					userData += string.Format("\"{0}\":\"{1}\",", "roleName", "test_user");
					userData += string.Format("\"{0}\":\"{1}\",", "roleId", "1234");
					userData += string.Format("\"{0}\":\"{1}\",", "lv", "10");
					userData += string.Format("\"{0}\":\"{1}\",", "serverName", string.Empty);
					userData += string.Format("\"{0}\":\"{1}\",", "guildName", string.Empty);
					userData += string.Format("\"{0}\":\"{1}\",", "vip", string.Empty);
					userData += string.Format("\"{0}\":\"{1}\"", "balance", string.Empty);
					userData += "}";
				}

				// CA differs from CX by sending a server name and server id in place of the empty
				// guild, vip and balance fields.
				if (HSPConfiguration.MarketCode == "CA")
				{
					userData = "{";
					userData += string.Format("\"{0}\":\"{1}\",", "roleName", "test_user");
					userData += string.Format("\"{0}\":\"{1}\",", "roleId", "1234");
					userData += string.Format("\"{0}\":\"{1}\",", "lv", "10");
					userData += string.Format("\"{0}\":\"{1}\",", "serverName", "test_server");
					userData += string.Format("\"{0}\":\"{1}\"", "serverId", "01");
					userData += "}";
				}

				// If the product id field is empty, the press does nothing.
				if (!string.IsNullOrEmpty(purchaseProductId))

					HSPPayment.Purchase(purchaseProductId, userData, this);
			}
			else
			{
				if (!string.IsNullOrEmpty(purchaseProductId))
				
					HSPPayment.Purchase(purchaseProductId, this);
			}
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical("Box");
		if (HSPGUI.Button("Request\n product info"))
		{
			HSPPayment.LoadProductInfos(this);
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical("Box");
		if (HSPGUI.Button("Get\n purchase info"))
		{
			// When there is no stored purchase info, a fixed message is shown instead of an empty
			// text area.
			if (string.IsNullOrEmpty(HSPPayment.GetPurchaseInfo()))
			{
				textString = new StringBuilder("Not exit purchase info");
			}
			else
			{
				textString = new StringBuilder(HSPPayment.GetPurchaseInfo());
			}
		}

		GUILayout.EndVertical();

		GUILayout.BeginVertical("Box");
		HSPGUI.LabelAndTextField("Product ID",ref storeProductId);
		if (HSPGUI.Button("Request Google\n product info"))
		{
			// The request takes a list, but this screen sends at most one id. An empty field gives
			// an empty list and no request.
			List<string> productIdList = new List<string>();

			if (!string.IsNullOrEmpty(storeProductId))
				productIdList.Add(storeProductId);

			if (productIdList.Count > 0)
				HSPPayment.LoadGoogleIabProductInfos(productIdList, this);
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical("Box");
		HSPGUI.LabelAndTextField("Product ID",ref googlePromoProductId);
		if (HSPGUI.Button("Redeem with\n Google Promotion"))
		{
			// The promotion code list is filled from one text field, so at most one code is
			// redeemed per press.
			List<string> codeList = new List<string>();

			if (!string.IsNullOrEmpty(googlePromoProductId))
				codeList.Add(googlePromoProductId);

			// The delegate runs when the redeem completes and, like the other callbacks,
			// overwrites the displayed text.
			if (codeList.Count > 0)

				HSPPayment.Redeem(codeList, delegate (HSPResult result)
				{
					textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));
				});
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical("Box");
		if (HSPGUI.Button("Request\n item delivery"))
		{
			HSPItemDelivery.RequestItemDelivery(this);
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical("Box");
		HSPGUI.LabelAndTextField("Item sequence 1",ref itemSeq1);
		HSPGUI.LabelAndTextField("Item sequence 2",ref itemSeq2);
		if (HSPGUI.Button("Finish\n item delivery"))
		{
			// Until a delivery request succeeds, deliveryTxId is still zero and this button does
			// nothing.
			if (deliveryTxId != 0)
			{
				List<long> itemSeqList = new List<long>();

				// The fields must hold decimal integers, because Convert.ToInt64 throws
				// FormatException on other text. Empty fields are left out, so one or two
				// sequences are sent.
				if (!string.IsNullOrEmpty(itemSeq1))
					itemSeqList.Add(Convert.ToInt64(itemSeq1));

				if (!string.IsNullOrEmpty(itemSeq2))
					itemSeqList.Add(Convert.ToInt64(itemSeq2));

				// Finishing is skipped when both sequence fields are empty.
				if (itemSeqList.Count > 0)
					HSPItemDelivery.FinishItemDelivery(deliveryTxId, itemSeqList);
			}
		}
		GUILayout.EndVertical();





		// Every Begin call above is closed in reverse order from here. Returning between them
		// would leave GUILayout's groups unbalanced.
		GUILayout.EndScrollView();

		GUILayout.EndVertical();

		GUILayout.BeginVertical();

		// Reserves a rect half the screen wide and full height for the result text; on a 1920x1080
		// screen that is 960x1080.
		Rect area = GUILayoutUtility.GetRect (Screen.width / 2, Screen.height);
		GUI.TextArea (area, textString.ToString ());

		GUILayout.EndVertical();

		GUILayout.EndHorizontal();

		// Pairs with PresetGUI at the top of OnGUI.
		HSPGUI.RestoreGUI();
	}

	public void OnPurchase(HSPResult result)
	{
		textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));
	}

	/// <summary>
	/// The result header is always shown, and products only on success. Each product's fields and
	/// nested item list are appended before the product is disposed, so nothing reads it after that
	/// point.
	/// </summary>
	public void onProductInfos(List<HSPPaymentProductInfo> productInfos, HSPResult result)
	{
		textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));

		if (result.IsSuccess())
		{
			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Total count", productInfos.Count));

			foreach (HSPPaymentProductInfo productInfo in productInfos)
			{
				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("ID", productInfo.GetProductID()));

				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Name", productInfo.GetProductName()));

				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Info", productInfo.GetProductInformation()));

				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Description", productInfo.GetProductDescription()));

				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Price", productInfo.GetPrice()));

				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Currency", productInfo.GetCurrency()));

				// Start and end dates are joined as "start ~ end".
				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Valid date", string.Format("{0} ~ {1}", productInfo.GetValidStartDate(), productInfo.GetValidEndDate())));

				foreach (HSPPaymentItemInfo itemInfo in productInfo.GetItemInfoList())
				{
					// The nested item fields all pass true as a third argument, unlike the product
					// fields above.
					textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Item ID", itemInfo.GetItemID(), true));

					textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Item name", itemInfo.GetItemName(), true));

					textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Item info", itemInfo.GetItemInfomation(), true));

					textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Item desc", itemInfo.GetItemDescription(), true));

					textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Provide type", itemInfo.GetItemProvideType(), true));

					textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Item quantity", itemInfo.GetItemQuantity(), true));

					textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Item use type", itemInfo.GetItemUseType(), true));
				}

				textString.Append("\n");

				productInfo.Dispose();
			}
		}
	}

	/// <summary>
	/// This Google list callback has no HSPResult, so the count and every product are always shown.
	/// </summary>
	public void onProductInfos(List<GoogleProductInfo> googleProductInfoList)
	{
		textString = new StringBuilder(HSPExampleUtil.GetDisplayCallbackResult("Product count", googleProductInfoList.Count));

		foreach (GoogleProductInfo googleProductInfo in googleProductInfoList)
		{
			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Product ID", googleProductInfo.mProductId));

			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Title", googleProductInfo.mTitle));

			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Desc.", googleProductInfo.mDescription));

			// Price and currency code are joined with no separator; for example 1.99 and USD
			// display as 1.99USD.
			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Price", googleProductInfo.mPrice + googleProductInfo.mCurrencyCode));

			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Type", googleProductInfo.mType));

			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Price amount(micro)", googleProductInfo.mPriceAmountMicro));

			textString.Append("\n");
		}
	}

	/// <summary>
	/// Store product list callback, laid out like the Google one but showing the localized title,
	/// localized description and price locale.
	/// </summary>
	public void onProductInfos(List<StoreProductInfo> storeProductInfoList)
	{
		textString = new StringBuilder(HSPExampleUtil.GetDisplayCallbackResult("Product count", storeProductInfoList.Count));

		foreach (StoreProductInfo storeProductInfo in storeProductInfoList)
		{
			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Product ID", storeProductInfo.mProductIdentifier));

			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Title", storeProductInfo.mlocalizedTitle));

			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Desc.", storeProductInfo.mlocalizedDescription));

			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Price", storeProductInfo.mPrice + storeProductInfo.mCurrencyCode));

			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Price locale", storeProductInfo.mPriceLocale));

			textString.Append("\n");
		}
	}

	/// <summary>
	/// Shows the result header, and on success the transaction id, receipt and every delivered
	/// item. The Item Seq values listed are what goes into the sequence fields.
	/// </summary>
	public void OnRequestItemDelivery(HSPResult result, long transactionId, List<HSPItemDelivery.HSPItemInfo> itemInfoList, string receipt)
	{
		textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));

		if (result.IsSuccess())
		{
			// Saved so that Finish item delivery can use it; a failed request leaves the previous
			// id in place.
			deliveryTxId = transactionId;

			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Delivery transaction ID", transactionId));

			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Total count", itemInfoList.Count));

			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Receipt", receipt));

			foreach (HSPItemDelivery.HSPItemInfo itemInfo in itemInfoList)
			{
				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Item ID", itemInfo.GetItemId()));

				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Item Seq", itemInfo.GetItemSequence()));

				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Quantity", itemInfo.GetQuantity()));

				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Sent member No", itemInfo.GetSentMemberNo()));

				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Store ID", itemInfo.GetStoreId()));

				textString.Append("\n");
			}
		}
	}
}
