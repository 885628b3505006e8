using UnityEngine;

// 상점 상품 하나
public class ProductObject : ListObjectBase
{
	public UISprite productIcon;
	public UILabel descLabel;
	public UILabel takeLabel;
	public UISprite priceIcon;
	public UILabel priceLabel;

	private ProductData productData
	{
		get { return data as ProductData; }
	}

	public override void setLoad()
	{
		if(productData == null)
		{
			Hide();
			return;
		}
		Show();

		productIcon.spriteName = productData.imgName;
		descLabel.text = productData.description;
		takeLabel.text = productData.takePrice.ToString();
		priceLabel.text = productData.price.ToString();

		switch(productData.priceType)
		{
			case Wealth.WealthType.gold:			priceIcon.spriteName = "frame_top_gold";		break;
			case Wealth.WealthType.stone:			priceIcon.spriteName = "frame_top_godstone";	break;
			case Wealth.WealthType.friendPoint:		priceIcon.spriteName = "frame_top_friend";		break;
			case Wealth.WealthType.pvpShopPoint:	priceIcon.spriteName = "frame_top_goldbar";	break;
			case Wealth.WealthType.market:			priceIcon.spriteName = "frame_top_dollar";		break;
		}
	}

	// 구매 버튼: 스토어 결제는 스토어에서 지불한 뒤 지급, 그 외는 게임 내 재화로 구매
	public void OnClickBuy()
	{
		ProductData product = productData;
		if(product == null)
		{
			return;
		}
		SoundManager.instance.PlayUISound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString(), false);

		if(product.priceType == Wealth.WealthType.market)
		{
			SA_Singleton<BillingManager>.Instance.BuyItem(product.data, (bool buySuccess, string buyMessage) =>
			{
				if(buySuccess)
				{
					Wealth.DeliveryProduct(product.id, false, OnBuy);
				}
			});
		}
		else
		{
			Wealth.BuyProduct(product.id, OnBuy);
		}
	}

	private void OnBuy(HttpManager.HttpStatus status, JSONObject result)
	{
		if(status != HttpManager.HttpStatus.Ok)
		{
			return;
		}
		if(result.GetBoolean("success"))
		{
			LobbyUIManager.Instance.Refresh();
		}
		else
		{
			string message = string.Empty;
			JSONObject error = result.GetJSONObject("error");
			if(error != null)
			{
				message = error.GetString("message");
			}
			InfoPopup.ShowWarningPopup(message, true);
		}
	}
}
