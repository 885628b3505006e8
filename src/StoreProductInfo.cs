/*
 * Holds one store product's details, price and both currency codes included, all as public
 * strings.
 */
using UnityEngine;

public class StoreProductInfo
{
	public string mProductIdentifier;
	public string mPriceLocale;
	public string mPrice;
	public string mlocalizedDescription;
	public string mlocalizedTitle;
	public string mCurrencyCode;
	public string mCurrencyIsoCode;
}
