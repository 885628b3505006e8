using UnityEngine;

// 인벤토리 스크롤 화면 (셀에 선택 표시와 드래그 대상을 넘긴다)
public class InventoryScrollWindow : MonoBehaviour
{
	public Spine.Unity.SkeletonAnimation selectObject;	// 선택 중인 셀에 붙이는 선택 연출
	public GameObject dragObject;						// 드래그 중에 손가락을 따라 움직이는 오브젝트
}
