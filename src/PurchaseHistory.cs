/// <summary>
/// 구매 히스토리 정보
/// </summary>
public class PurchaseHistory : Entity {
	/// <summary>
	/// 상품 정보
	/// </summary>
	protected CytaVan.CSecureVar<int> se_productID = new CytaVan.CSecureVar<int>();
	/// <summary>
	/// productID is read from the server "id" field.
	/// </summary>
	public int productID {
		get { 
			return se_productID.Get(); 
		}
		protected set { 
			se_productID.Set(value);
		}
	}
	
	/// <summary>
	/// 상품 구매 횟수
	/// </summary>
	protected CytaVan.CSecureVar<int> se_buyCount = new CytaVan.CSecureVar<int>();
	public int buyCount {
		get { 
			return se_buyCount.Get(); 
		}
		protected set { 
			se_buyCount.Set(value);
		}
	}
	
	/// <summary>
	/// 서버 데이터
	/// </summary>
    public PurchaseHistory(JSONObject data = null) : base(null) 
	{
		Init(data);
	}
	/// <summary>
	/// 서버 데이터 초기화
	/// </summary>
	public override void Init(JSONObject data)
	{
		// With null data, both values stay at their defaults.
		if(data == null)
			return;

		productID = data.GetInt("id");
	    buyCount = data.GetInt("buyCount", 0);
	}
	/// <summary>
	/// 서버 데이터 업데이트
	/// </summary>
	public override void Update(JSONObject data)
	{
		// data must not be null. Each value changes only when its key is present.
		if(data.Get("id") != null) {
			productID = data.GetInt("id");
		}
		
		if(data.Get("buyCount") != null) {
	    	buyCount = data.GetInt("buyCount", 0);
	    }
	}
}
