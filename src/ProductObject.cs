using UnityEngine;

// ショップの商品一個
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

	// TODO [lobby]: 購入ボタン (Wealth.BuyProduct / BillingManager.BuyItem → Wealth.DeliveryProduct)
}
