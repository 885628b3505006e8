using UnityEngine;

// 유닛 정보 (모델·이름) 표시
public class UnitInfoUI : MonoBehaviour
{
	public Transform modelParent;		// 유닛 모델을 두는 곳
	public UILabel nameLabel;
	public GameObject lockObject;		// 미수집 유닛

	private Spine.Unity.SkeletonAnimation m_model;
	public Spine.Unity.SkeletonAnimation model { get { return m_model; } }

	private UnitData m_unitData;
	public UnitData unitData { get { return m_unitData; } }

	private Unit m_unit;
	public Unit unit { get { return m_unit; } }

	public int depth { get; private set; }
	public bool isLock { get; private set; }

	public static UnitInfoUI CreateUI(UnitData unitData, Transform parent, Vector3 localPosition, int depth)
	{
		GameObject prefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab, "UI/UnitInfoUI");
		if(prefab == null)
		{
			return null;
		}

		GameObject obj = Instantiate(prefab);
		obj.transform.parent = parent;
		obj.transform.localPosition = localPosition;
		obj.transform.localScale = Vector3.one;

		UnitInfoUI infoUI = obj.GetComponent<UnitInfoUI>();
		infoUI.ShowUI(unitData, depth, false);
		return infoUI;
	}

	public void ShowUI(UnitData unitData, int depth, bool isLock)
	{
		m_unit = null;
		m_unitData = unitData;
		this.depth = depth;
		this.isLock = isLock;

		gameObject.SetActive(true);
		if(lockObject != null)
		{
			lockObject.SetActive(isLock);
		}
		if(nameLabel != null)
		{
			nameLabel.text = unitData != null ? unitData.name : string.Empty;
		}
		if(modelParent != null)
		{
			modelParent.gameObject.SetActive(unitData != null);
		}

		// 유닛의 Spine 모델 (미수집은 회색 실루엣)
		if(m_model != null)
		{
			Destroy(m_model.gameObject);
			m_model = null;
		}
		if(unitData != null && modelParent != null)
		{
			m_model = ResourcesManager.CreateUnit(unitData, depth, modelParent, isLock);
		}
	}

	// 보유 유닛을 표시한다 (null 이면 빈칸)
	public void ShowUI_Unit(Unit unit, int depth, bool isLock)
	{
		ShowUI(unit != null ? unit.unitData : null, depth, isLock);
		m_unit = unit;
	}

	public void HideUI()
	{
		gameObject.SetActive(false);
	}
}
