// Stand-in for NGUI's NGUITools: the static helpers the game calls (hierarchy search, children, activation).
using UnityEngine;

static public class NGUITools
{
	// The component of type T on the object or on the nearest parent that has one.
	static public T FindInParents<T> (GameObject go) where T : Component
	{
		if (go == null) return null;
		T comp = go.GetComponent<T>();
		if (comp == null)
		{
			Transform t = go.transform.parent;
			while (t != null && comp == null)
			{
				comp = t.gameObject.GetComponent<T>();
				t = t.parent;
			}
		}
		return comp;
	}

	static public T FindInParents<T> (Transform trans) where T : Component
	{
		return (trans != null) ? FindInParents<T>(trans.gameObject) : null;
	}

	// A new empty child (or a copy of the prefab) under the parent, with an identity local transform and the parent's layer.
	static public GameObject AddChild (GameObject parent)
	{
		GameObject go = new GameObject();
		Attach(parent, go);
		return go;
	}

	static public GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null) Attach(parent, go);
		return go;
	}

	static public T AddChild<T> (GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = typeof(T).Name;
		return go.AddComponent<T>();
	}

	static void Attach (GameObject parent, GameObject go)
	{
		if (parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	static public void SetActive (GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	static public bool GetActive (GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	static public bool GetActive (Behaviour mb)
	{
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	static public void Destroy (Object obj)
	{
		if (obj == null) return;
		if (obj is GameObject)
		{
			// NGUI detaches the object first so that it no longer counts as a child.
			((GameObject)obj).transform.parent = null;
		}
		Object.Destroy(obj);
	}
}
