using UnityEngine;

// データ配列クラス
public abstract class ListDataBase : Nullable {}
