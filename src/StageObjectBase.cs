using UnityEngine;

// ワールドマップ上のステージに付くオブジェクトの基底クラス
public class StageObjectBase : MonoBehaviour
{
	public int stageId;

	protected virtual void Start()
	{
		Refresh();
	}

	// ステージの状態に合わせて表示を更新する
	public virtual void Refresh()
	{

	}
}
