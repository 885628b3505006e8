// 컬렉션 페이지 목록 표시용 데이터
public class CollectionPageData : ListDataBase
{
	public CollectData CollectionPageItem;

	public CollectionPageData(CollectData collectionPageItem)
	{
		CollectionPageItem = collectionPageItem;
	}
}
