using System;
using System.Collections.Generic;
using UnityEngine;
using NE.Hsp;

/// <summary>
/// An HSPPaymentProductInfo is configured to the product information obtained from the game top payment UI library when calling HSPPayment.LoadProductInfos () method. 
/// When calling a method of HSPPayment class, 
/// specify the name of the product that requires payment from this HSPPaymentProductInfo and process payment. 
/// If you have any inquiries about the product configuration, please contact the IDP service team.
/// </summary>
public class HSPPaymentProductInfo: IDisposable {

	#region Private Field

    /// <summary>
    /// _index names the native product slot, and jo is the Java object bound to that same index;
    /// every getter reads through jo.
    /// </summary>
    private int _index = 0;
	private AndroidJavaObject jo = null;

	private string productID = null;
	private string productName = null;
	private string productDescription = null;
	private string poductInformation = null;
	private string currency = null;
	private double price = 0.0;
	private string validStartDate = null;
	private string validEndDate = null;
	private List<HSPPaymentItemInfo> itemInfos = null;

	#endregion End - Private Field


	#region public methods

	/// <summary>
	/// Builds the Java object at once, so an instance can only be made where AndroidJavaObject is
	/// available.
	/// </summary>
	public HSPPaymentProductInfo (int index)
	{
        _index = index;
		jo = new AndroidJavaObject("com.nhnent.hsp.unity.HspProductInfo", _index);
	}

    /// <summary>
    /// Frees the native slot for _index and then the Java object; no getter may be called after
    /// this, because each one calls through jo.
    /// </summary>
    public void Dispose ()
	{
        HspNativeBridge.ReleaseObject(_index);
		jo.Dispose ();
	}

	/// <summary>
	/// Return the product ID of the product information object created in the In-Game payment UI library. This value must be a permanent value because it is an important factor in payment price verification and product delivery stage.
	/// </summary>
	/// <returns>The product I.</returns>
	public string GetProductID()
	{
		// The string getters pass the Java result through NativePluginUtil.GetSystemString;
		// GetPrice is the only value returned raw.
		return NativePluginUtil.GetSystemString(hspGetProductId (_index));
	}

	/// <summary>
	/// Returns the product name of the product information object created in the In-Game payment UI library. Display the product name to the user when purchasing the item in charge of the game.
	/// </summary>
	/// <returns>The product name.</returns>
	public string GetProductName()
	{
		return NativePluginUtil.GetSystemString(hspGetProductName (_index));
	}

	/// <summary>
	/// Return the product description of the product information object created in the In-Game payment UI library. Display product descriptions of items in charge of the game to users when purchasing product descriptions.
	/// </summary>
	/// <returns>The product description.</returns>
	public string GetProductDescription()
	{
		return NativePluginUtil.GetSystemString(hspGetProductDescription (_index));
	}

	/// <summary>
	/// Return the product explanation of the product information object created in the In-Game payment UI library. When the product description is too long, indicate the product's information instead of the product description.
	/// </summary>
	/// <returns>The product information.</returns>
	public string GetProductInformation()
	{
		return NativePluginUtil.GetSystemString(hspGetProductInformation (_index));
	}

	/// <summary>
	/// Return the monetary unit of the product information object created in the In-Game payment UI library as ISO 4217 monetary unit. Enter amount information for payment using the monetary unit.
	/// </summary>
	/// <returns>The currency.</returns>
	public string GetCurrency()
	{
		return NativePluginUtil.GetSystemString(hspGetCurrency (_index));
	}

	/// <summary>
	/// Returns the actual payment amount of the product information object created in the In-Game payment UI library. However, when using iTunes store, it always retrieves 0.0.
	/// </summary>
	/// <returns>The price.</returns>
	public double GetPrice()
	{
		return hspGetPrice (_index);
	}

	/// <summary>
	/// Valid Start Date attribute, which returns the valid start date of product information object created in In-game payment UI library.
	/// </summary>
	/// <returns>The valid start date.</returns>
	public string GetValidStartDate()
	{
		return NativePluginUtil.GetSystemString(hspGetValidStartDate (_index));
	}

	/// <summary>
	/// Single Valid End Date attribute, which returns the valid expiration date of the product information object created in the In-Game payment UI library.
	/// </summary>
	/// <returns>The valid end date.</returns>
	public string GetValidEndDate()
	{
		return NativePluginUtil.GetSystemString(hspGetValidEndDate (_index));
	}

	/// <summary>
	/// Returns the item information list provided by the product information object created in the In-Game payment UI library. If HSPPaymentItemInfo.getItemProvideType () is brought in HSPPaymentItemInfo.ITEM_PROVIDE_TYPE_COIN, the game server should provide Virtual Cash. In the game, it should be used as if it were virtual money. Payment by the product can be purchased the product including the number of virtual money provided. For example, 1000 Won product can provide 150 Virtual Cash, so in the game Virtual cash can be sold by 1000 won for 150 Virtual Cash. HSPPaymentItemInfo.getItemProvideType () If it is obtained as HSPPaymentItemInfo.ITEM_PROVIDE_TYPE_ITEM, it should be provided as an item inside the game. In this case, the HSPPaymentItemInfo.getItemUseType () should be provided as an item for one time or permanent use according to the retrieved value.
	/// </summary>
	/// <returns>The item info list.</returns>
	public List<HSPPaymentItemInfo> GetItemInfoList()
	{
		// The whole item list arrives as one serialized string.
		string ps = NativePluginUtil.GetSystemString (hspGetItemInfoList (_index));

		// A new list is built on every call, so editing it does not affect later calls.
		List<HSPPaymentItemInfo> itemInfoList = new List<HSPPaymentItemInfo> ();
		// A null or empty string yields an empty list, never null.
		if (!string.IsNullOrEmpty (ps)) {
			// The string holds a leading count, then seven fields per item, read in this fixed
			// order. Each read consumes ps by ref, so reordering or dropping a read shifts every
			// later field. Example: a count of 2 means 1 + 2 × 7 = 15 values consumed.
			int count = NativePluginUtil.StringBuilder.GetIntValue (ref ps);
			for (int i = 0; i < count; i++) {
				string itemId = NativePluginUtil.StringBuilder.GetStringValue (ref ps);
				string itemName = NativePluginUtil.StringBuilder.GetStringValue (ref ps);
				int itemProvideType = NativePluginUtil.StringBuilder.GetIntValue (ref ps);
				int itemUseType = NativePluginUtil.StringBuilder.GetIntValue (ref ps);
				string itemDescription = NativePluginUtil.StringBuilder.GetStringValue (ref ps);
				string itemInformation = NativePluginUtil.StringBuilder.GetStringValue (ref ps);
				int itemQuantity = NativePluginUtil.StringBuilder.GetIntValue (ref ps);

				itemInfoList.Add (new HSPPaymentItemInfo (itemId, itemName, itemProvideType, itemUseType, itemDescription, itemInformation, itemQuantity));
			}
		}

		return itemInfoList;
	}

	#endregion End - public methods


	#region native method

	/// <summary>
	/// Each getter makes a separate call into Java through jo, so calling a getter again repeats
	/// that round trip instead of reusing a cached value.
	/// </summary>
	private string hspGetProductId(int index)
	{
		return jo.Call<string> ("getProductId");
	}

	private string hspGetProductName(int index)
	{
		return jo.Call<string> ("getProductName");
	}

	private string hspGetProductDescription(int index)
	{
		return jo.Call<string> ("getProductDescription");
	}

	private string hspGetProductInformation(int index)
	{
		return jo.Call<string> ("getProductInformation");
	}

	private string hspGetCurrency(int index)
	{
		return jo.Call<string> ("getCurrency");
	}

	private double hspGetPrice(int index)
	{
		// Call<double> expects the Java method to return a double; a different return type makes
		// the call fail.
		return jo.Call<double> ("getPrice");
	}

	private string hspGetValidStartDate(int index)
	{
		return jo.Call<string> ("getValidStartDate");
	}

	private string hspGetValidEndDate(int index)
	{
		return jo.Call<string> ("getValidEndDate");
	}

	private string hspGetItemInfoList(int index)
	{
		return jo.Call<string> ("getItemInfos");
	}

    #endregion End - native method
}
