/// <summary>
/// An HSPPaymentItemInfo object is passed on when paying for information to be provided with the product information obtained from the game top payment UI library. 
/// When calling a method of HSPPayment class, you can specify a product that requires payment through HSPPaymentProductInfo and make payment.
/// </summary>
public class HSPPaymentItemInfo
{
	/// <summary>
	/// Values are fixed because the constructor casts raw ints into this enum, so renumbering
	/// changes how incoming data is read.
	/// </summary>
	public enum HSPItemProvideType
	{
		/// <summary>
		/// Provide game money as an item
		/// </summary>
		HSP_ITEMPROVIDETYPE_COIN = 0,
		/// <summary>
		/// Deliver game item delivery
		/// </summary>
		HSP_ITEMPROVIDETYPE_ITEM = 1
	}
	
	/// <summary>
	/// Same rule as HSPItemProvideType: the numeric values must match the ints passed to the
	/// constructor.
	/// </summary>
	public enum HSPItemUseType
	{
		HSP_ITEMUSETYPE_ONCE = 0,		
		HSP_ITEMUSETYPE_FOREVER = 1
	}

	//	아이템 ID
	private string _itemID;

	//	아이템 이름
	private string _itemName;

	//	아이템타입
	private HSPItemProvideType _itemProvideType;
		
	//	아이템 사용도
	private HSPItemUseType _itemUseType;

	//	아이템 설명
	private string _itemDescription;
		
	//	아이템 정보
	private string _itemInfomation;
		
	//	아이템 수량정보
	private int _itemQuantity;
	
	/// <summary>
	/// All values are stored as given, with no checks. The provide and use types arrive as ints and
	/// are cast, so an int with no named member, such as 2, is kept as an unnamed enum value rather
	/// than rejected.
	/// </summary>
	public HSPPaymentItemInfo (string itemId, string itemName, int itemProvideType, int itemUserType, string itemDescription, string itemInformation, int itemQuantity)
	{
        _itemID = itemId;
		_itemName = itemName;
		_itemProvideType = (HSPItemProvideType) itemProvideType;
        _itemUseType = (HSPItemUseType) itemUserType;
        _itemDescription = itemDescription;
		_itemInfomation = itemInformation;
		_itemQuantity = itemQuantity;
	}

    /// <summary>
    /// Returns the item ID configured in the In-Game payment UI library. This is an essential value when notifying the item delivery completion.
    /// </summary>
    /// <returns> The item I.</returns>
    public string GetItemID()
    { 
		return _itemID;
	}

    /// <summary>
    /// Returns the item name configured in the In-Game payment UI library.
    /// </summary>
    /// <returns>  The item name.</returns>
    public string GetItemName()
    {
		return _itemName;
	}

    /// <summary>
    /// Returns the item provide type configured in the In-game payment UI library.
    /// </summary>
    /// <returns> The item provide type.</returns>
    public HSPItemProvideType GetItemProvideType()
    {
		return _itemProvideType;
	}

    /// <summary>
    /// Returns the item use type configured in the In-Game payment UI library.
    /// </summary>
    /// <returns> The item use type.</returns>
    public HSPItemUseType GetItemUseType() 
    {
		return _itemUseType;
	}

    /// <summary>
    /// Returns the item description configured in the In-Game payment UI library.
    /// </summary>
    /// <returns>  The item description.</returns>
    public string GetItemDescription()
    {
		return _itemDescription;
	}

    /// <summary>
    /// Returns the item information configured in the In-Game payment UI library.
    /// </summary>
    /// <returns>   The item infomation.</returns>
    public string GetItemInfomation() 
    {
		return _itemInfomation;
	}

    /// <summary>
    /// Returns the item quantity information configured in the In-Game payment UI library.
    /// </summary>
    /// <returns> The item quantity.</returns>
    public int GetItemQuantity()
    {
		return _itemQuantity;
	}
}
