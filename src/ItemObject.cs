/*
 * Base class for item effects that are placed in the world. CreateItemObject builds a prefab
 * chosen by the item id and copies the item's value into damage. ShowItem places the effect and
 * records the target point. Subclasses schedule Attack and HideItem, either with the delay
 * coroutines here or from their own update logic, and override them. Hiding parks the object at y
 * 9999 rather than destroying it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemObject : MonoBehaviour {
    /// <summary>
    /// The numeric values line up with item ids. For example, itemId 2 casts to FireBall and loads
    /// "Item/FireBall".
    /// </summary>
    public enum ItemType {
        None,
        StopTime,
        FireBall,
        WindStorm,
        Nuclear,
        DefenseAura,
        AttackAura
    }

    public bool isShow {get {return m_isShow;}}
    public Transform cachedTransform {
        get {
            if(m_cachedTransform == null) m_cachedTransform = transform;
            return m_cachedTransform;
        }
    }
    public TObject.CampType targetType;
    public float range;
    public float damage;
    public bool isPowful;
    
    protected bool m_isShow;
    private Transform m_cachedTransform;
    protected Vector3 m_targetPosition;

	/// <summary>
	/// Returns null if no prefab matches the id. Only damage is taken from the item data, and
	/// range, target camp and isPowful come from the prefab.
	/// </summary>
	public static ItemObject CreateItemObject(Item activeItem) {
		GameObject prefab = ResourcesManager.LoadAsset<GameObject>(
				AssetManager.AssetBundleType.None, "Item/" + ((ItemType) activeItem.itemId).ToString());
		if(prefab != null) {
			GameObject tempObj = GameObject.Instantiate(prefab) as GameObject;
			ItemObject itemObj = tempObj.GetComponent<ItemObject>();
			itemObj.damage = activeItem.itemData.value;
			return itemObj;
		}
		return null;
	}
    public virtual void ShowItem(Vector3 position) {
        // Every shown item is forced to z -100. m_targetPosition is the centre that subclass
        // Attack methods measure their range from.
        position.z = -100.0f;
        cachedTransform.transform.position = position;
        m_targetPosition = position;
        m_isShow = true;
    }
    public virtual void ShowItem(TObject target, Vector3 position) {
        // Takes the target camp from the given object before placing the effect.
        targetType = target.currentCamp;
        position.z = -100.0f;
        cachedTransform.transform.position = position;
        m_targetPosition = position;
        m_isShow = true;
    }
    /// <summary>
    /// Subclasses start these to call their overridden Attack or HideItem after the given seconds.
    /// </summary>
    protected IEnumerator delayDamage(float time) {
        yield return new WaitForSeconds(time);
        Attack();
    }
    protected IEnumerator delayHide(float time) {
        yield return new WaitForSeconds(time);
        HideItem();
    }

    public virtual void Attack() {
    }
    
    /// <summary>
    /// The object stays active and is only moved to y 9999.
    /// </summary>
    public virtual void HideItem() {
        m_isShow = false;
        cachedTransform.position = new Vector3(0.0f, 9999.0f, 0.0f);
    }
}
