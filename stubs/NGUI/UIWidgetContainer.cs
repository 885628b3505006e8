// Stand-in for NGUI's UIWidgetContainer: the marker base of button and progress-bar scripts.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
