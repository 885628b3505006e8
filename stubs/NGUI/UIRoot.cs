// Stand-in for NGUI's UIRoot: the root of a UI hierarchy (virtual screen height) and the message broadcast to every root.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	static public List<UIRoot> list = new List<UIRoot>();

	public int manualWidth = 1280;
	public int manualHeight = 720;

	protected virtual void OnEnable () { list.Add(this); }

	protected virtual void OnDisable () { list.Remove(this); }

	// Sends the message to every object under every enabled UIRoot (BroadcastMessage, no receiver required).
	static public void Broadcast (string funcName)
	{
		for (int i = 0; i < list.Count; ++i)
		{
			UIRoot root = list[i];
			if (root != null) root.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
		}
	}

	static public void Broadcast (string funcName, object param)
	{
		if (param == null)
		{
			Debug.LogError("SendMessage is bugged when you try to pass 'null' in the parameter field. It behaves as if no parameter was specified.");
			return;
		}
		for (int i = 0; i < list.Count; ++i)
		{
			UIRoot root = list[i];
			if (root != null) root.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
		}
	}
}
