/*
 * Holds one subscription purchase record: purchase time is a long, state an int, the rest strings.
 */
using UnityEngine;

public class GoogleSubscriptionInfo
{
	public string	orderId;
	public string	sku;
	public long		purchaseTime;
	public int		purchaseState;
	public string	developerPayload;
	public string	token;
	public string	autoRenewing;
	public string	signature;
}
