using UnityEngine;

// 월드맵 위의 스테이지에 붙는 오브젝트의 기본 클래스
public class StageObjectBase : MonoBehaviour
{
	public int stageId;

	protected virtual void Start()
	{
		Refresh();
	}

	// 스테이지 상태에 맞춰 표시를 갱신한다
	public virtual void Refresh()
	{

	}
}
