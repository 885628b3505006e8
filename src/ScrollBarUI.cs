using UnityEngine;

/// <summary>
/// Unity calls Start and Update on this component by their method names.
/// </summary>
public class ScrollBarUI : MonoBehaviour {
    void Start () {
	
	}
	
	void Update () {
	
	}
}
