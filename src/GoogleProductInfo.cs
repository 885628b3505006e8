/*
 * Holds one product's details as public string fields, price amount included, with no behavior.
 */
using UnityEngine;

public class GoogleProductInfo
{
	public string mProductId;
	public string mType;
	public string mPrice;
	public string mTitle;
	public string mDescription;
	public string mCurrencyCode;
	public string mPriceAmountMicro;
}
