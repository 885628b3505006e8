/*
 * Holds the player's currencies, tickets and regenerating stars, filled from server JSON. Init
 * sets every field with defaults for missing keys, and Update overwrites only the keys present.
 * Stars regenerate when read, with the star getter advancing nextChargeTime through RemainTime.
 * The purchase and delivery methods post to the server, log on an Ok status and offer a retry
 * popup otherwise, while InputCoupon passes every response straight through.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SimpleJSON;

public class Wealth : Entity {
	/// <summary>
	/// The JSON keys "gold" and "stone" fill the paid stores; the free amounts have their own keys.
	/// </summary>
	protected CytaVan.CSecureVar<int> se_star = new CytaVan.CSecureVar<int>();
	protected CytaVan.CSecureVar<int> se_freeGold = new CytaVan.CSecureVar<int>();
	protected CytaVan.CSecureVar<int> se_freeStone = new CytaVan.CSecureVar<int>();
	protected CytaVan.CSecureVar<int> se_paidGold = new CytaVan.CSecureVar<int>();
	protected CytaVan.CSecureVar<int> se_paidStone = new CytaVan.CSecureVar<int>();
	protected CytaVan.CSecureVar<int> se_friendPoint = new CytaVan.CSecureVar<int>();
	protected CytaVan.CSecureVar<int> se_pvpShopPoint = new CytaVan.CSecureVar<int>();
	protected CytaVan.CSecureVar<int> se_pvpTicket = new CytaVan.CSecureVar<int>();
	protected CytaVan.CSecureVar<int> se_pvpMaxTicket = new CytaVan.CSecureVar<int>();
	protected CytaVan.CSecureVar<int> se_guildWarTicket = new CytaVan.CSecureVar<int>();

	public int star {
		get {
			// Reading star can grant one star. Below the cap of 5, once RemainTime reaches zero
			// the timer moves forward by chargeTime minutes and the count rises by one. Only one
			// star is added per read. With chargeTime 15, the timer at 10:00 and the time now
			// 10:40, three reads add a star each (timer 10:15, 10:30, 10:45), and the fourth read
			// adds none.
			if (se_star.Get() < 5) {
				if (RemainTime() <= 0) {
					nextChargeTime = nextChargeTime.AddMinutes(chargeTime);
					se_star.Set(se_star.Get() + 1);
				}
			}
			return se_star.Get();
		}
		protected set { this.se_star.Set(value); }
	}
	public int freeGold {
		get { return this.se_freeGold.Get(); }
		protected set { this.se_freeGold.Set(value); }
	}
	public int freeStone {
		get { return this.se_freeStone.Get(); }
		protected set { this.se_freeStone.Set(value); }
	}
	public int paidGold {
		get { return this.se_paidGold.Get(); }
		protected set { this.se_paidGold.Set(value); }
	}
	public int paidStone {
		get { return this.se_paidStone.Get(); }
		protected set { this.se_paidStone.Set(value); }
	}
	/// <summary>
	/// Totals are free plus paid, so freeGold 100 and paidGold 30 give gold 130.
	/// </summary>
	public int gold { get { return this.freeGold + this.paidGold; } }
	public int stone { get {return this.freeStone + this.paidStone; } }
	public int friendPoint {
		get { return this.se_friendPoint.Get(); }
		protected set { this.se_friendPoint.Set(value); }
	}
	public int pvpShopPoint {
		get { return this.se_pvpShopPoint.Get(); }
		protected set { this.se_pvpShopPoint.Set(value); }
	}
	public int pvpTicket {
		get { return this.se_pvpTicket.Get(); }
		protected set { this.se_pvpTicket.Set(value); }
	}
	public int pvpMaxTicket {
		get { return this.se_pvpMaxTicket.Get(); }
		protected set { this.se_pvpMaxTicket.Set(value); }
	}
	public int guildWarTicket {
		get { return this.se_guildWarTicket.Get(); }
		protected set { this.se_guildWarTicket.Set(value); }
	}
	public DateTime lastUpdated { get; protected set; }
	public DateTime nextChargeTime { get; protected set; }
	public int chargeTime { get; protected set; }

	/// <summary>
	/// DeliveryProduct checks for market to choose the store-priced Purchase log.
	/// </summary>
	public enum WealthType { market = -1, star = 0, gold = 1, stone = 2, friendPoint = 3, pvpShopPoint = 4, pvpTicket = 5, fightTicket = 6, OutOfIndex = 7};
	public Wealth(JSONObject data = null) : base(null) {
		if (data != null) {
			Init(data);
		}
	}

	/// <summary>
	/// Requires non-null data. chargeTime falls back to 15 minutes.
	/// </summary>
	public override void Init(JSONObject data) {
		star = data.GetInt("star");
		freeGold = data.GetInt("freeGold");
		freeStone = data.GetInt("freeStone");
		paidGold = data.GetInt("gold");
		paidStone = data.GetInt("stone");
		friendPoint = data.GetInt("friendPoint");
		chargeTime = data.GetInt("chargeTime", 15);
		pvpShopPoint = data.GetInt("pvpShopPoint");
		pvpTicket = data.GetInt("pvpTicket");
		pvpMaxTicket = data.GetInt("pvpMaxTicket");
		guildWarTicket = data.GetInt("guildWarTicket");
		// remainTimeStar is in milliseconds and is added to the current Timef time; the default of
		// 900000 ms is 15 minutes, matching the default chargeTime.
		nextChargeTime = Timef.time.AddTicks(data.GetInt("remainTimeStar", 900000) * TimeSpan.TicksPerMillisecond);
		// When the key is absent, the current time is formatted and parsed back, which gives the
		// current time cut to whole seconds.
		lastUpdated = System.DateTime.ParseExact(data.GetString("lastUpdated", Timef.time.ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Only keys present overwrite their field, so a payload with just "gold" changes paidGold
	/// alone.
	/// </summary>
	public override void Update(JSONObject data) {
		if (data.Get("star") != null) {
			star = data.GetInt("star");
		}
		if (data.Get("freeGold") != null) {
			freeGold = data.GetInt("freeGold");
		}
		if (data.Get("freeStone") != null) {
			freeStone = data.GetInt("freeStone");
		}
		if (data.Get("gold") != null) {
			paidGold = data.GetInt("gold");
		}
		if (data.Get("stone") != null) {
			paidStone = data.GetInt("stone");
		}
		if (data.Get("friendPoint") != null) {
			friendPoint = data.GetInt("friendPoint");
		}
		if (data.Get("pvpShopPoint") != null) {
			pvpShopPoint = data.GetInt("pvpShopPoint");
		}
		if (data.Get("pvpTicket") != null) {
			pvpTicket = data.GetInt("pvpTicket");
		}
		if (data.Get("pvpMaxTicket") != null) {
			pvpMaxTicket = data.GetInt("pvpMaxTicket");
		}
		if (data.Get("guildWarTicket") != null) {
			guildWarTicket = data.GetInt("guildWarTicket");
		}
		if (data.Get("chargeTime") != null) {
			chargeTime = data.GetInt("chargeTime");
		}
		if (data.Get("remainTimeStar") != null) {
			nextChargeTime = Timef.time.AddTicks(data.GetInt("remainTimeStar") * TimeSpan.TicksPerMillisecond);
		}

		// Unlike the other fields, lastUpdated is reset on every call, to the current time when
		// the key is missing.
		lastUpdated = System.DateTime.ParseExact(data.GetString("lastUpdated", Timef.time.ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Milliseconds until the next star, or 0 at the cap; the value is negative once that time has
	/// passed, which the star getter treats as due.
	/// </summary>
	public long RemainTime() {
		// Reads se_star directly, since going through star would call back into RemainTime
		// endlessly.
		if (se_star.Get() >= 5)
			return 0L;

		// Both times are cut to milliseconds before subtracting, so a charge 90 seconds ahead
		// gives 90000.
		return (nextChargeTime.Ticks / TimeSpan.TicksPerMillisecond) - (Timef.time.Ticks / TimeSpan.TicksPerMillisecond);
	}

	/// <summary>
	/// Requests the user's id, wealth and obtainGold record back, plus owned units, runes or heroes
	/// for a package of that kind.
	/// </summary>
	public static void BuyProduct(int productId, JSON.CallbackJSON callBack) {

		List<object> entityUser = new List<object>();
		List<Dictionary<string, object>> entities = new List<Dictionary<string, object>>();

		ProductData product = ProductTable.GetProductData(productId);

		entityUser.Add("id");
		entityUser.Add("wealth");

		// Package data is split on '/', and the first part picks the owned list: "unit" adds
		// hasUnits, "rune" adds hasRunes, "hero" adds hasHeros, and any other value adds nothing.
		if (product.productType == ProductData.ProductType.Package) {
			if (product.data != null && product.data != string.Empty) {
				string[] itemDatas = product.data.Split(new char[] { '/' });
				if (itemDatas.Length > 0) {
					if (itemDatas[0] == "unit") {
						entityUser.Add("hasUnits");
					} else if (itemDatas[0] == "rune") {
						entityUser.Add("hasRunes");
					} else if (itemDatas[0] == "hero") {
						entityUser.Add("hasHeros");
					}
				}
			}
		}

		entityUser.Add(Util.CreateEntityReq("userRecord", -1, new object[] { "obtainGold" }));
		entities.Add(Util.CreateEntityReq("user", -1, entityUser.ToArray()));

		JSON.post(Config.URL_PRODUCT_BUY,
			new Dictionary<string, object>
			{
				{"productId", productId},
				{"entities", entities}
			},
			(status, data) => {
				if (status == HttpManager.HttpStatus.Ok) {
					bool success = data.GetBoolean("success");
					int responseStatus = data.GetInt("status");

					Dictionary<string, string> logData = new Dictionary<string, string>();
					logData.Add("productID", product.id.ToString());
					logData.Add("productType", product.productType.ToString());
					logData.Add("productTake", product.takePrice.ToString());
					logData.Add("priceType", product.priceType.ToString());
					logData.Add("price", product.price.ToString());
					// The purchase log is sent for every Ok HTTP status, before the callback,
					// whatever the success and status fields hold.
					SendLog.Send(SendLog.LogType.BuyProduct, logData);

					if (callBack != null) {
						callBack(status, data);
					}			
				} else {
					// Retry posts again with the same productId and callback; cancel does nothing,
					// so the callback never runs.
					ConnectErrorPopup.ShowRetryPopup(
						() => {
							BuyProduct(productId ,callBack);
						},
						() => {
							// 처리 없음.
						});
				}
			});
	}

	/// <summary>
	/// Same flow as BuyProduct for the PVP shop, also requesting purchaseHistory and every
	/// userRecord field.
	/// </summary>
	public static void BuyPVPProduct(int productId, JSON.CallbackJSON callBack) {

		List<object> entityUser = new List<object>();
		List<Dictionary<string, object>> entities = new List<Dictionary<string, object>>();

		ProductData product = PVP.GetShopProductData(productId);

		entityUser.Add("id");
		entityUser.Add("wealth");
		entityUser.Add("purchaseHistory");
		entityUser.Add(Util.CreateEntityReq("userRecord", -1, new object[] { "*" }));

		if (product.productType == ProductData.ProductType.Package) {
			if (product.data != null && product.data != string.Empty) {
				string[] itemDatas = product.data.Split(new char[] { '/' });
				if (itemDatas.Length > 0) {
					if (itemDatas[0] == "unit") {
						entityUser.Add("hasUnits");
					} else if (itemDatas[0] == "rune") {
						entityUser.Add("hasRunes");
					} else if (itemDatas[0] == "hero") {
						entityUser.Add("hasHeros");
					}
				}
			}
		}

		entityUser.Add(Util.CreateEntityReq("userRecord", -1, new object[] { "obtainGold" }));
		entities.Add(Util.CreateEntityReq("user", -1, entityUser.ToArray()));

		JSON.post(Config.URL_PVPPRODUCT_BUY,
		          new Dictionary<string, object>
		          {
					  {"pvpProductId", productId},
			          {"entities", entities}
		          },
		          (status, data) => {
			if (status == HttpManager.HttpStatus.Ok) {
				bool success = data.GetBoolean("success");
				int responseStatus = data.GetInt("status");
				

				Dictionary<string, string> logData = new Dictionary<string, string>();
				logData.Add("productID", product.id.ToString());
				logData.Add("productType", product.productType.ToString());
				logData.Add("productTake", product.takePrice.ToString());
				logData.Add("priceType", product.priceType.ToString());
				logData.Add("price", product.price.ToString());
				SendLog.Send(SendLog.LogType.BuyProduct, logData);

				if (callBack != null) {
					callBack(status, data);
				}
			} else {
				ConnectErrorPopup.ShowRetryPopup(
					() => {
						BuyPVPProduct(productId ,callBack);
					},
					() => {
						// 처리 없음.
					});
			}
		});
	}
	/// <summary>
	/// Sends the product's data string as itemId and requests the user's id, wealth, missions, crm
	/// and obtainGold record back.
	/// </summary>
	public static void DeliveryProduct(int productId, bool fromCRM, JSON.CallbackJSON callBack) {
		List<Dictionary<string, object>> entities = new List<Dictionary<string, object>>();
		entities.Add(Util.CreateEntityReq("user", -1, new object[] { "id", "wealth", "hasMissions", "crm", Util.CreateEntityReq("userRecord", -1, new object[] { "obtainGold" }) }));

		ProductData product = ProductTable.GetProductData(productId);
		string itemId = product.data;

		JSON.post(Config.URL_PRODUCT_DELIVERY,
			new Dictionary<string, object>
			{
				{"itemId", itemId},
				{"entities", entities}
			},
			(status, data) => {
				if (status == HttpManager.HttpStatus.Ok) {
					bool success = data.GetBoolean("success");
					int responseStatus = data.GetInt("status");


					//구매로그 처리
					if (product.priceType == Wealth.WealthType.market) {
						HSPPaymentProductInfo info = SA_Singleton<BillingManager>.Instance.GetProductDetailInfo(product.data);
						if (product != null && info != null) {
							Dictionary<string, string> logData2 = new Dictionary<string, string>();
							logData2.Add("productID", product.id.ToString());
							logData2.Add("productType", product.productType.ToString());
							logData2.Add("productTake", product.takePrice.ToString());
							logData2.Add("currencyCode", "JPY");
							logData2.Add("price", info.GetPrice().ToString());
							logData2.Add(AppsFlyer.AFInAppEvents.CONTENT_ID, product.id.ToString());
							logData2.Add(AppsFlyer.AFInAppEvents.CURRENCY, "JPY");
							logData2.Add(AppsFlyer.AFInAppEvents.PRICE, info.GetPrice().ToString());
							logData2.Add(AppsFlyer.AFInAppEvents.QUANTITY, "1");
							logData2.Add(AppsFlyer.AFInAppEvents.REVENUE, info.GetPrice().ToString());
							SendLog.Send(SendLog.LogType.Purchase, logData2);
						}
					} else {
						if (product != null) {
							Dictionary<string, string> logData2 = new Dictionary<string, string>();
							logData2.Add("productID", product.id.ToString());
							logData2.Add("productType", product.productType.ToString());
							logData2.Add("productTake", product.takePrice.ToString());
							logData2.Add("priceType", product.priceType.ToString());
							logData2.Add("price", product.price.ToString());
							SendLog.Send(SendLog.LogType.BuyProduct, logData2);
						}
					}

					if (callBack != null) {
						callBack(status, data);
					}
				} else {
					// Retry repeats the delivery with the same arguments; cancel leaves the
					// callback uncalled.
					ConnectErrorPopup.ShowRetryPopup(
						()=>{
							DeliveryProduct(productId, fromCRM, callBack);
						}, 
						()=>{
							// 처리 없음.
						});
				}
			});
	}

	public static void InputCoupon(string couponId, JSON.CallbackJSON callBack) {
		List<Dictionary<string, object>> entities = new List<Dictionary<string, object>>();
		entities.Add(Util.CreateEntityReq("user", -1, new object[] { "id", "messages" }));

		JSON.post(Config.URL_PRODUCT_COUPON,
			new Dictionary<string, object>
			{
				{"number", couponId},
				{"entities", entities }
			},
			(status, data) => {
				// No status check or retry here: the callback receives every response, including
				// failed ones.
				if (callBack != null) {
					callBack(status, data);
				}
			});
	}

}
