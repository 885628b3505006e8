/*
 * Full-screen popup built from an asset-bundle prefab. CreateUI instantiates the prefab under a
 * parent with its local transform reset. ShowUnitInfoPopup then fills in the title sprite,
 * description text and close callback, and builds a unit info view inside it. HideUI runs the
 * stored callback once, destroys the popup and asks Unity to free unused assets and collect
 * garbage.
 */
using UnityEngine;

public class FullScreenPopup : MonoBehaviour
{
    public enum FullScreenPopupType
    {  
        UnitInfo,
        UnitStatusPanel,
        OutOfIndex
    }

    public UISprite titleTextureUI;

    public UISprite buttonTexture;

    public Transform infoObjectParent;

    public StatusPanel statusPanel;

    public UILabel descLabel;

    /// <summary>
    /// Set by ShowUnitInfoPopup and invoked by HideUI.
    /// </summary>
    private Callback m_callBack;

    /// <summary>
    /// Draw order given to the UnitInfoUI created inside the popup.
    /// </summary>
    private int defaultDrawOrder = 50;

    private FullScreenPopupType m_popupType = FullScreenPopupType.OutOfIndex;

    public delegate void Callback();

    public static FullScreenPopup CreateUI(string popupPath, Transform parent)
    {
        GameObject prefabs = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab, popupPath);

        if (prefabs != null)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(prefabs);
            // After reparenting, the zero position and unit scale place the popup at the parent's
            // origin whatever transform the prefab carried.
            obj.transform.parent = parent;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            return obj.GetComponent<FullScreenPopup>();
        }
        // Returned when the prefab fails to load, so callers must null-check, as ShowUnitInfoPopup
        // does.
        return null;
    }

    public static void ShowUnitInfoPopup(string titleImgName, string buttonImgName, string desc, UnitData unitData, Callback callBack, Transform parent)
    {
        FullScreenPopup popup = CreateUI("UI/FullScreenPopup", parent);

        if (popup != null)
        {
            popup.m_popupType = FullScreenPopupType.UnitInfo;

            popup.titleTextureUI.spriteName = titleImgName;
            popup.titleTextureUI.MakePixelPerfect();

            popup.descLabel.text = desc;

            popup.m_callBack = callBack;

            UnitInfoUI infoUI = UnitInfoUI.CreateUI(unitData, popup.infoObjectParent, Vector3.zero, popup.defaultDrawOrder);
        }
    }

    public void HideUI()
    {
        if (m_callBack != null)
        {
            m_callBack();
            // Cleared after the call so the callback fires at most once.
            m_callBack = null;
        }

        GameObject.DestroyImmediate(gameObject);

        // Runs after the popup is destroyed, so assets referenced only by it can be released.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
