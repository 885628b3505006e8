using UnityEngine;

// インベントリのスクロール画面 (セルに選択表示とドラッグ対象を渡す)
public class InventoryScrollWindow : MonoBehaviour
{
	public Spine.Unity.SkeletonAnimation selectObject;	// 選択中のセルに付ける選択演出
	public GameObject dragObject;						// ドラッグ中に指に付いて動くオブジェクト
}
