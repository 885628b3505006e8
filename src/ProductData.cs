// 商品データ (products テーブルの一行、サーバーの商品)
// type は数値: ショップのタブは Wealth.WealthType と同じ値 (gold = 1, stone = 2 ...)、その他は下の値
public class ProductData : Entity
{
	public enum ProductType
	{
		Slot = 10,
		Package = 11,
	}

	public ProductType productType { get; protected set; }
	public string data { get; protected set; }				// ストアの SKU / "unit/..." / NPC 助っ人のユニット ID "a/b/c"
	public string description { get; protected set; }
	public Wealth.WealthType priceType { get; protected set; }
	public float price { get; protected set; }
	public string imgName { get; protected set; }
	public int takePrice { get; protected set; }			// 手に入る数量
	public int quantity { get; protected set; }			// 購入制限回数 (0 以下は無制限)

	public ProductData(JSONObject data) : base(data) {}

	public override void Init(JSONObject data)
	{
		id = data.GetInt("id");
		productType = (ProductType)data.GetInt("type");
		this.data = data.GetString("data", string.Empty);
		description = data.GetString("description", string.Empty);
		priceType = (Wealth.WealthType)data.GetInt("priceType");
		price = data.GetFloat("price");
		imgName = data.GetString("imgName", string.Empty);
		takePrice = data.GetInt("takePrice");
		quantity = data.GetInt("quantity");
	}

	public override void Update(JSONObject data)
	{
		Init(data);
	}
}
