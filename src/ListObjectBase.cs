/*
 * Base component for one entry of a scrolling list: it keeps the entry's index and data, shows or
 * hides it by toggling its GameObject, and offers empty virtual hooks for loading and index
 * changes.
 */
using UnityEngine;

public abstract class ListObjectBase : MonoBehaviour 
{
    private Transform m_transfrom;

    public Transform TransformCached
    {
        get
        {
            if (m_transfrom == null)
            {
                m_transfrom = transform;
            }
            return m_transfrom;
        }
    }

    /// <summary>
    /// 列表中对象的索引
    /// </summary>
    public int index;

    protected ListDataBase data;

    public void SetData(ListDataBase data)
    {
        this.data = data;
    }

    public virtual void setLoad()
	{

	}
    public virtual void Show()
    {
        gameObject.SetActive(true);
    }
    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 对象索引发生改变
    /// </summary>
    /// <param name="index"></param>
    public void setIndex(int index)
    {
        // The hook runs before the field is overwritten, so inside it this.index still equals
        // before.
        OnIndexChanged(this.index, index);
        this.index = index;
    }

    protected virtual void OnIndexChanged(int before,int next)
    {

    }
}
