// Stand-in for NGUI's UICamera: the list of UI event cameras and their input switches (no input is processed).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// Every enabled UICamera.
	static public BetterList<UICamera> list = new BetterList<UICamera>();

	// The UICamera and Camera of the event being processed (NGUI sets them while it dispatches input; none here).
	static public UICamera current = null;
	static public Camera currentCamera = null;

	public bool useMouse = true;
	public bool useTouch = true;
	public bool useKeyboard = true;
	public bool useController = true;

	Camera mCam = null;

	public Camera cachedCamera
	{
		get
		{
			if (mCam == null) mCam = GetComponent<Camera>();
			return mCam;
		}
	}

	// The first enabled, active UICamera of the list.
	static public UICamera eventHandler
	{
		get
		{
			for (int i = 0; i < list.size; ++i)
			{
				UICamera cam = list.buffer[i];
				if (cam == null || !cam.enabled || !NGUITools.GetActive(cam.gameObject)) continue;
				return cam;
			}
			return null;
		}
	}

	static public Camera mainCamera
	{
		get
		{
			UICamera mouse = eventHandler;
			return (mouse != null) ? mouse.cachedCamera : null;
		}
	}

	void OnEnable () { list.Add(this); }

	void OnDisable () { list.Remove(this); }
}
