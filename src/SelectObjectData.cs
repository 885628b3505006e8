/// <summary>
/// Bundles a SelectWindow with three ListDataBase items, stored in a fixed three-slot array in
/// argument order, nulls included. Both are exposed through getters only.
/// </summary>
public class SelectObjectData : ListDataBase
{
    private ListDataBase[] m_inventoryItems;
    private SelectWindow m_selectWindow;

    public ListDataBase[] inventoryItems
    {
    	get
		{ 
    		return m_inventoryItems; 
    	}
    }

    public SelectWindow selectWindow
    {
    	get
		{
    		return m_selectWindow;
    	}
    }

    public SelectObjectData(SelectWindow selectWindow, ListDataBase item1, ListDataBase item2, ListDataBase item3)
    {
    	m_selectWindow = selectWindow;
    	m_inventoryItems = new ListDataBase[]{item1, item2, item3};
    }
}
