/*
 * Base class for inventory list entries. SetUnitItem stores the owning window and the item, links
 * the optional select and drag helpers to the window's shared objects, and then calls _ApplyData
 * so subclasses can render the item.
 */
using UnityEngine;
using UnityEngine.UI;

public class inventoryItemObjectBase : LobbyUI {

	protected InventoryScrollWindow		m_inventoryScrollWindow;
	public InventoryScrollWindow inventoryScrollWindow {
		get { return m_inventoryScrollWindow; }
	}

	protected ListDataBase				m_inventoryItem;
	public ListDataBase inventoryItem {
		get { return m_inventoryItem; }
	}

	public LobbyDragUI dragUI = null;
	public SelectUI selectUI = null;

	public virtual void SetUnitItem( InventoryScrollWindow inventoryScrollWindow, ListDataBase inventoryItem )
	{
		m_inventoryScrollWindow = inventoryScrollWindow;
		m_inventoryItem = inventoryItem;

		if( selectUI )
			selectUI.selectObject = m_inventoryScrollWindow.selectObject;

		if( dragUI )
		{
			dragUI.SetDragTarget( m_inventoryScrollWindow.dragObject );
			dragUI.SetInventoryItem( m_inventoryItem );
		}

		_ApplyData();
	}

	/// <summary>
	/// The default does nothing. Subclasses override it to fill their widgets from inventoryItem.
	/// </summary>
	protected virtual void _ApplyData(){}
}
