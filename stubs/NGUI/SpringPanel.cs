// Stand-in for NGUI's SpringPanel: moves a scroll panel's transform toward a target position with a spring.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished ();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	static public SpringPanel Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	void Update ()
	{
		Transform t = transform;
		// NGUI's SpringLerp on unscaled time.
		float factor = 1f - Mathf.Exp(-strength * RealTime.deltaTime);
		Vector3 pos = Vector3.Lerp(t.localPosition, target, factor);
		if ((pos - target).sqrMagnitude < 0.01f)
		{
			pos = target;
			enabled = false;
		}
		t.localPosition = pos;
		if (!enabled && onFinished != null) onFinished();
	}
}
