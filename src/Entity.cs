/*
 * Serves as the abstract base for server-backed records, with the id kept in a CSecureVar wrapper.
 * Subclasses implement Init for a full load and Update for a partial update.
 */
using CytaVan;

[System.Serializable]
public abstract class Entity : ListDataBase
{
    protected CSecureVar<int> se_id = new CSecureVar<int>();

    public abstract void Init(JSONObject data);
    public abstract void Update(JSONObject data);
    /// <summary>
    /// Calls the virtual Init only when data is given.
    /// </summary>
    public Entity(JSONObject data = null)
    {
        if (data != null)
        {
            Init(data);
        }
    }
    public int id
    {
        get { return se_id.Get(); }
        protected set { se_id.Set(value); }
    }
}
