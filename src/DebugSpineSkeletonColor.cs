/*
 * Each frame copies the Inspector r, g, b, a values onto the skeleton tint of the
 * SkeletonAnimation found at Start, and does nothing if that component is missing.
 */
using UnityEngine;
using Spine.Unity;

public class DebugSpineSkeletonColor : MonoBehaviour {

    private SkeletonAnimation skeleton;
    public float r = 1.0f;
    public float g = 1.0f;
    public float b = 1.0f;
    public float a = 1.0f;

    void Start () {
        skeleton = GetComponent<SkeletonAnimation>();
    }

    void Update () {
		if (skeleton != null)
        {
            skeleton.skeleton.R = r;
            skeleton.skeleton.G = g;
            skeleton.skeleton.B = b;
            skeleton.skeleton.A = a;
        }
    }
}
