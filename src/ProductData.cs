// 상품 데이터 (products 테이블의 한 행, 서버 상품)
// type 은 숫자: 상점 탭은 Wealth.WealthType 과 같은 값 (gold = 1, stone = 2 ...), 그 외는 아래 값
public class ProductData : Entity
{
	public enum ProductType
	{
		Slot = 10,
		Package = 11,
	}

	public ProductType productType { get; protected set; }
	public string data { get; protected set; }				// 스토어 SKU / "unit/..." / NPC 용병 유닛 ID "a/b/c"
	public string description { get; protected set; }
	public Wealth.WealthType priceType { get; protected set; }
	public float price { get; protected set; }
	public string imgName { get; protected set; }
	public int takePrice { get; protected set; }			// 받는 수량
	public int quantity { get; protected set; }			// 구매 제한 횟수 (0 이하는 무제한)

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
