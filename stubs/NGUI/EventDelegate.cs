// Stand-in for NGUI's EventDelegate: a callback kept in a List<EventDelegate> (UITweener.onFinished, ...) and run by Execute.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback ();

	public bool oneShot = false;

	Callback mCachedCallback;

	public EventDelegate () { }
	public EventDelegate (Callback call) { Set(call); }

	public Callback callback { get { return mCachedCallback; } }

	public bool isValid { get { return mCachedCallback != null; } }

	// Like NGUI: a delegate whose MonoBehaviour target is disabled does not count as enabled.
	public bool isEnabled
	{
		get
		{
			MonoBehaviour mb = (mCachedCallback != null) ? mCachedCallback.Target as MonoBehaviour : null;
			return mb == null || mb.enabled;
		}
	}

	public void Set (Callback call) { mCachedCallback = call; }

	public bool Execute ()
	{
		if (mCachedCallback == null) return false;
		mCachedCallback();
		return true;
	}

	public void Clear () { mCachedCallback = null; }

	public override bool Equals (object obj)
	{
		if (obj == null) return !isValid;
		if (obj is Callback) return mCachedCallback != null && mCachedCallback.Equals(obj);
		if (obj is EventDelegate) return ReferenceEquals(this, obj) || (mCachedCallback != null && mCachedCallback.Equals(((EventDelegate)obj).mCachedCallback));
		return false;
	}

	public override int GetHashCode () { return (mCachedCallback != null) ? mCachedCallback.GetHashCode() : 0; }

	public override string ToString ()
	{
		return (mCachedCallback != null) ? mCachedCallback.Method.DeclaringType + "/" + mCachedCallback.Method.Name : null;
	}

	// Runs every delegate of the list; a delegate may remove itself (or others) while it runs; one-shot delegates are removed.
	static public void Execute (List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				try
				{
					del.Execute();
				}
				catch (System.Exception ex)
				{
					Debug.LogException(ex);
				}
				if (i >= list.Count) break;
				if (list[i] != del) continue;
				if (del.oneShot)
				{
					list.RemoveAt(i);
					continue;
				}
			}
			++i;
		}
	}

	static public bool IsValid (List<EventDelegate> list)
	{
		if (list == null) return false;
		foreach (EventDelegate del in list) if (del != null && del.isValid) return true;
		return false;
	}

	static public EventDelegate Set (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	static public void Set (List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	static public EventDelegate Add (List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	// An equal delegate already in the list is not added twice.
	static public EventDelegate Add (List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate existing in list)
		{
			if (existing != null && existing.Equals(callback)) return existing;
		}
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	static public void Add (List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev.oneShot); }

	static public void Add (List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null) return;
		foreach (EventDelegate existing in list)
		{
			if (existing != null && existing.Equals(ev)) return;
		}
		EventDelegate copy = new EventDelegate(ev.mCachedCallback);
		copy.oneShot = oneShot;
		list.Add(copy);
	}

	static public bool Remove (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate del = list[i];
			if (del != null && del.Equals(callback))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	static public bool Remove (List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate del = list[i];
			if (del != null && del.Equals(ev))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}
