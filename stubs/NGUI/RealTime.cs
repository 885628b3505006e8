// Stand-in for NGUI's RealTime: time that ignores Time.timeScale (Unity's unscaled time).
using UnityEngine;

public class RealTime : MonoBehaviour
{
	static public float time { get { return Time.unscaledTime; } }

	static public float deltaTime { get { return Time.unscaledDeltaTime; } }
}
