// 2016/12/09: コレクションページの一覧表示用データ
public class CollectionPageData : ListDataBase
{
	public CollectData CollectionPageItem;

	public CollectionPageData(CollectData collectionPageItem)
	{
		CollectionPageItem = collectionPageItem;
	}
}
