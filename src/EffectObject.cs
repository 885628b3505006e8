/*
 * Base component for pooled visual effects. CreateEffectObject instantiates a prefab looked up by
 * the effect type's name. ShowObject marks the effect as shown and stores an end callback.
 * HideObject, only when the effect is shown, returns the object to EffectObjectPool, or destroys
 * it when no pool exists. The fixed height, position and rotation fields are read by
 * EffectObjectPool.ShowObject when it places the effect.
 */
using UnityEngine;
using Spine.Unity;

public class EffectObject : MonoBehaviour {
	protected Transform m_cachedTransform;

	public EffectType effectType;
	protected endEventListner m_eventTrigger = null;
	protected bool m_isShow = false;

	public bool isFixedHeight = false;
	public float fixedHeight = 0.0f;

	public bool isFixedPosition = false;
	public Vector2 fixedPosition = Vector2.zero;

	public bool isFixedRotate = false;
	public Vector3 fixedRotate = Vector3.zero;

	public delegate void endEventListner();

	public Transform cachedTransform {
		get {
			if ( m_cachedTransform == null ) {
				m_cachedTransform = transform;
			}

			return m_cachedTransform;
		}
	}

	public static EffectObject CreateEffectObject( EffectType effectType ) {
		// The path is "Effect/" plus the enum name; a missing prefab, or one without an
		// EffectObject component, yields null.
		GameObject prefab = ResourcesManager.LoadAsset<GameObject>( AssetManager.AssetBundleType.None, string.Format( "Effect/{0}", effectType.ToString() ) );

		EffectObject effectObject = null;
		if ( prefab ) {
			GameObject gameObject = Object.Instantiate<GameObject>( prefab );
			effectObject = gameObject.GetComponent<EffectObject>();
		}
		return effectObject;
	}

	public virtual void ShowObject( endEventListner eventTrigger = null ) {
		m_isShow = true;
		m_eventTrigger = eventTrigger;
	}

	public virtual void HideObject() {
		// The shown flag keeps a second hide from re-pooling or destroying the object again.
		if ( m_isShow ) {
			m_isShow = false;
			DeactiveObject();
		}
	}

	public virtual void ActiveObject() {
		if ( EffectObjectPool.Instance ) {
			EffectObjectPool.Instance.ActiveObject( this );
		}
	}

	public virtual void DeactiveObject() {
		if ( EffectObjectPool.Instance ) {
			EffectObjectPool.Instance.DeactiveUnit( this );
		} else {
			DestroyObject( gameObject );
		}
	}
}
