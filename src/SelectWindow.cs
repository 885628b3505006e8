using UnityEngine;

// 選択画面 (SelectGrid / SelectObject が参照する)
public class SelectWindow : MonoBehaviour
{
}
