/*
 * Creates popup prefabs, orders them by draw depth and closes them, using one static list shared
 * by every popup. CreateUI loads the prefab named after a PopupType and parents it. It sets panel
 * depth and sortingOrder ten above the current top of s_popupStack. Each Show method then
 * configures the result through a SetPopupInfo overload and pushes it onto that list, so the depth
 * is computed before the push. A button press runs the stored OK or cancel action once, then
 * HideUI plays the tween backward. When the tween finishes, _hideUI removes the popup from the
 * list and destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public class EarthKeeperPopupUI : MonoBehaviour
{
    //TweenPosition을 사용하는 Popup Prefab
    // 팝업 사용 방법
    // 1. EarthKeeperPopupUI.CreateUI 에서 미리 만들어진 Prefab 을 가져옴
    // 2. Show...Popup 메서드를 통해 UI 수정

    //DB  : PopupInfo 테이블의 자료형 을 따름
    public enum PopupType
    {
        /// <summary>
        /// Each member's name is also the prefab file name CreateUI loads from "UI/Popup/".
        /// Renaming a member therefore needs the prefab renamed too.
        /// </summary>
        YesNoPopup,
        StatusPopup,
        RecuInfoPopup,
        ShopPopup,
        FriendShipPopup,
        MissionListPopup,
        FriendListPopup,
        FriendInfoPopup,
        CreditPopup,
        MainNoticePopup,
        ServicePopup_RUS,
        ServicePopup_ENG,
        AttendancePopup,
        EFCInfoPopup,
        EFCRewardPopup,
        StarRewardPopup,
        ModeSelectPopup,
        FriendPVPInfoPopup,
        WebViewPopup,
        PVPRewardPopup,
        PVPClassPopup,
        PurchaseInfoPopup,
        AccountSelectPopup,
        PermissionPopup,
        PVPClassInfoPopup,

        OutOfIndex, //사용 금지
    }

    /// <summary>
    /// Reads m_popupType, which only the SetPopupInfo overloads set; GetPopupUI matches against
    /// this value.
    /// </summary>
    public PopupType popupType
    {
        get
        {
            return m_popupType;
        }
    }

    public UIPanel popupPanel;
    public UILabel titleLabel;
    public UILabel descLabel;       //대사를 쓸 수 있는 라벨
    public UILabel descCenterLabel; //대사를 쓸 수 있는 라벨 but 중앙 정렬
    public UISprite imgIcon;        //이모지나 머니 이미지
    public UILabel imgLabel;        //머니 갯수
    public AlignTools imgAlign;
    public StatusPanel statusPanel; //일반 스테이터스창
    public StatusPanel heroStatusPanel; //영웅 스테이터스창
    public RuneStatusInfoUI runeStatusPanel; //룬
    public TweenPosition movePosition;
    public GameObject backBoard;

    /// <summary>
    /// The last element is the frontmost popup. GetFrontDepth reads it, HidePopup cancels it, and
    /// GetPopupUI searches backward from it. Entries leave the list in _hideUI, or briefly in
    /// SortFront before being re-added at the end.
    /// </summary>
    protected static List<EarthKeeperPopupUI> s_popupStack = new List<EarthKeeperPopupUI>();
    public static List<EarthKeeperPopupUI> popupStack
    {
        get
        {
            return s_popupStack;
        }
    }

    //임시 우선 순위
    protected int defaultDrawOrder = 200;

    /// <summary>
    /// Stored by SetPopupInfo and run at most once. OnClickOK and OnClickCancel clear them right
    /// after calling them.
    /// </summary>
    protected System.Action m_okAction;
    protected System.Action m_cancelAction;

    /// <summary>
    /// Stays OutOfIndex until a SetPopupInfo overload runs, so a popup that was never configured is
    /// not found by GetPopupUI for any real type.
    /// </summary>
    protected PopupType m_popupType = PopupType.OutOfIndex;

    /// <summary>
    /// Scans from the end of the list, so when several popups share a type the frontmost one is
    /// returned. Returns null when none match.
    /// </summary>
    public static EarthKeeperPopupUI GetPopupUI(PopupType popupType)
    {
        for(int i = s_popupStack.Count - 1; i >= 0 ; --i)
        {
            if(s_popupStack[ i ].popupType == popupType)
            {
                return s_popupStack[ i ];
            }
        }
        return null;
    }

    /// <summary>
    /// Moves the target to the top. It removes the target, renumbers the popups that were above it
    /// to close the gap, then appends it with the next depth. Example with defaultDrawOrder 200 and
    /// stack [A,B,C]: SortFront(A) leaves [B,C]. B becomes 200 and C becomes 210. A gets 200 + 10*2
    /// = 220, giving [B,C,A]. A target not in the list is just given the top depth and appended.
    /// </summary>
    public static void SortFront(EarthKeeperPopupUI targetPopup)
    {
        if(targetPopup == null)
        {
            return;
        }
        var index = s_popupStack.IndexOf(targetPopup);
        if(index != -1)
        {
            s_popupStack.RemoveAt(index);
            for(int i = index; i < s_popupStack.Count; ++i)
            {
                s_popupStack[ i ].popupPanel.depth = s_popupStack[ i ].defaultDrawOrder + 10 * i;
                s_popupStack[ i ].popupPanel.sortingOrder = s_popupStack[ i ].defaultDrawOrder + 10 * i;
            }
        }
        // Count is read after the removal, so it equals the index the target takes once added.
        targetPopup.popupPanel.depth = targetPopup.defaultDrawOrder + 10 * s_popupStack.Count;
        targetPopup.popupPanel.sortingOrder = targetPopup.defaultDrawOrder + 10 * s_popupStack.Count;
        s_popupStack.Add(targetPopup);
    }
    //UI 생성
    public static EarthKeeperPopupUI CreateUI(PopupType popupType, Transform parent, Vector3 localPosition)
    {
        // For example, PopupType.ShopPopup gives "UI/Popup/ShopPopup".
        var prefabPath = string.Format("UI/Popup/{0}", popupType.ToString());
        GameObject prefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab, prefabPath);

        if(prefab != null)
        {
            GameObject newObj = GameObject.Instantiate(prefab) as GameObject;
            newObj.transform.parent = parent;
            newObj.transform.localPosition = localPosition;
            // Setting transform.parent keeps the world transform, so local position and scale are
            // reset afterwards to sit at localPosition at unit scale.
            newObj.transform.localScale = Vector3.one;
            EarthKeeperPopupUI popupUI = newObj.GetComponent<EarthKeeperPopupUI>();

            // CreateUI does not push the popup onto the list. The caller adds it after configuring
            // it, so this depth is one step above whatever is currently on top.
            popupUI.popupPanel.depth = GetFrontDepth(popupUI);
            popupUI.popupPanel.sortingOrder = GetFrontDepth(popupUI);

            return popupUI;
        }
        // Returns null when the asset cannot be loaded, and nothing is instantiated.
        return null;
    }

    /// <summary>
    /// With an empty list this returns the target's own defaultDrawOrder. Otherwise it returns the
    /// top popup's depth plus 10; for example, a top depth of 210 gives 220.
    /// </summary>
    public static int GetFrontDepth(EarthKeeperPopupUI target)
    {
        if(popupStack.Count < 1)
        {
            return target.defaultDrawOrder;
        }
        var popup = popupStack[popupStack.Count - 1];
        return popup.popupPanel.depth + 10;
    }
    #region Ingame Popup
    /// <summary>
    /// Builds a YesNoPopup showing a currency icon with the price as its text. Because the icon
    /// name is non-empty, SetPopupInfo shows the icon group and prefers descLabel.
    /// </summary>
    public static void ShowPricePopup(string desc,
                                      Wealth.WealthType goodsType,
                                      float goodsPrice,
                                      System.Action okAction,
                                      System.Action cancelAction,
                                      Transform parent)
    {
        EarthKeeperPopupUI popupUI = CreateUI(PopupType.YesNoPopup, parent, Vector3.zero);

        if(popupUI != null)
        {
            string wealthImageName = string.Empty;
            // Any goods type not listed leaves the sprite name empty. SetPopupInfo then hides the
            // icon group and uses the centered label.
            switch(goodsType)
            {
                case Wealth.WealthType.gold:
                    wealthImageName = "frame_top_gold";
                    break;
                case Wealth.WealthType.friendPoint:
                    wealthImageName = "frame_top_friend";
                    break;
                case Wealth.WealthType.stone:
                    wealthImageName = "frame_top_godstone";
                    break;
                case Wealth.WealthType.pvpShopPoint:
                    wealthImageName = "frame_top_goldbar";
                    break;
                case Wealth.WealthType.market:
                    wealthImageName = "frame_top_won";
                    wealthImageName = "frame_top_dollar";

                    break;
            }
            popupUI.SetPopupInfo(PopupType.YesNoPopup,
                                 string.Empty,
                                 desc,
                                 wealthImageName,
                                 goodsPrice.ToString(),
                                 okAction,
                                 cancelAction);

            // The popup joins the stack only after it is configured; its depth was taken in
            // CreateUI before this push.
            if(!s_popupStack.Contains(popupUI))
            {
                s_popupStack.Add(popupUI);
            }
        }

    }
    public static void ShowAttendancePopup(int attendanceCount, System.Action okAction, System.Action cancelAction, Transform parent)
    {
        // The as-cast gives null when the prefab's component is not an AttendancePopup. In that
        // case nothing is configured or pushed.
        var popupUI = CreateUI(PopupType.AttendancePopup, parent, Vector3.zero) as AttendancePopup;
        if(popupUI != null)
        {
            popupUI.SetPopupInfo(PopupType.YesNoPopup,
                                 attendanceCount, 
                                 okAction,
                                 cancelAction);

            if(!s_popupStack.Contains(popupUI))
            {
                s_popupStack.Add(popupUI);
            }
        }

    }

    /// <summary>
    /// Passes an empty icon name, so SetPopupInfo hides the icon group and writes desc into the
    /// centered label when one exists.
    /// </summary>
    public static void ShowYesNoPopup(string desc, System.Action okAction, System.Action cancelAction, Transform parent)
    {
        EarthKeeperPopupUI popupUI = CreateUI(PopupType.YesNoPopup, parent, Vector3.zero);

        if(popupUI != null)
        {
            popupUI.SetPopupInfo(PopupType.YesNoPopup,
                                 string.Empty,
                                 desc,
                                 string.Empty,
                                 string.Empty,
                                 okAction,
                                 cancelAction);

            if(!s_popupStack.Contains(popupUI))
            {
                s_popupStack.Add(popupUI);
            }
        }
    }
    /// <summary>
    /// Reuses the frontmost StatusPopup if one exists, reparenting and repositioning it and moving
    /// it to the top with SortFront. Otherwise it creates a new one. bgShow switches the backBoard
    /// on or off.
    /// </summary>
    public static void ShowStatusPopup(Entity unitItem, System.Action okAction, Transform parent, Vector3 position,bool bgShow = true)
    {
        EarthKeeperPopupUI popupUI = GetPopupUI(PopupType.StatusPopup);
        if(popupUI != null)
        {
            popupUI.transform.parent = parent;
            popupUI.transform.localPosition = position;
            popupUI.transform.localScale = Vector3.one;
            SortFront(popupUI);
        }
        else
        {
            popupUI = CreateUI(PopupType.StatusPopup, parent, Vector3.zero);
            popupUI.transform.parent = parent;
            popupUI.transform.localPosition = position;
            popupUI.transform.localScale = Vector3.one;
        }

        if(popupUI != null)
        {
            // A reused popup is already in the list through SortFront. So the Contains check below
            // skips a second push, and the Entity overload skips replaying the entrance tween.
            popupUI.SetPopupInfo(PopupType.StatusPopup, unitItem, bgShow, okAction,null);
            if(!s_popupStack.Contains(popupUI))
            {
                s_popupStack.Add(popupUI);
            }
        }
    }
    
    /// <summary>
    /// SetPopupInfo is virtual, so these empty values go to the component's own override if its
    /// class has one. Otherwise they go to the base version, which hides the icon group and clears
    /// the labels.
    /// </summary>
    public static void ShowFriendShipPopup(Transform parent)
    {
        FriendShipInfoPopup popupUI = CreateUI(PopupType.FriendShipPopup, parent, Vector3.zero) as FriendShipInfoPopup;

        if (popupUI != null)
        {
            popupUI.SetPopupInfo(PopupType.FriendShipPopup,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 null);

            if (!s_popupStack.Contains(popupUI))
            {
                s_popupStack.Add(popupUI);
            }
        }
    }

    public static void ShowStarRewardPopup(Transform parent)
    {
        StarRewardPopup popupUI = CreateUI(PopupType.StarRewardPopup, parent, Vector3.zero) as StarRewardPopup;

        if(popupUI != null)
        {
            popupUI.SetPopupInfo(PopupType.StarRewardPopup,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 null);

            if(!s_popupStack.Contains(popupUI))
            {
                s_popupStack.Add(popupUI);
            }
        }
    }

    public static void ShowEFCInfoPopup(Transform parent)
    {
        EFCInfoPopup popupUI = CreateUI(PopupType.EFCInfoPopup, parent, Vector3.zero) as EFCInfoPopup;

        if(popupUI != null)
        {
            popupUI.SetPopupInfo(PopupType.EFCInfoPopup,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 null);

            if(!s_popupStack.Contains(popupUI))
            {
                s_popupStack.Add(popupUI);
            }
        }
    }

    public static void ShowEFCInfoRewardPopup(Transform parent)
    {
        EFCRewardPopup popupUI = CreateUI(PopupType.EFCRewardPopup, parent, Vector3.zero) as EFCRewardPopup;

        if(popupUI != null)
        {
            popupUI.SetPopupInfo(PopupType.EFCRewardPopup,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 null);

            if(!s_popupStack.Contains(popupUI))
            {
                s_popupStack.Add(popupUI);
            }
        }
    }

    /// <summary>
    /// Uses the object overload, which in the base class only records the type and plays the tween.
    /// </summary>
    public static void ShowFriendListPopup(Transform parent , object param)
    {
        FriendListPopup popupUI = CreateUI(PopupType.FriendListPopup, parent, Vector3.zero) as FriendListPopup;

        if (popupUI != null)
        {
            popupUI.SetPopupInfo(PopupType.FriendListPopup, param);

            if (!s_popupStack.Contains(popupUI))
            {
                s_popupStack.Add(popupUI);
            }
        }
    }


    public static void ShowFriendInfoPopup(Transform parent, User.FriendInfo param)
    {
        FriendInfoPopup popupUI = CreateUI(PopupType.FriendInfoPopup, parent, Vector3.zero) as FriendInfoPopup;

        if (popupUI != null)
        {
            popupUI.SetPopupInfo(PopupType.FriendInfoPopup, param);

            if (!s_popupStack.Contains(popupUI))
            {
                s_popupStack.Add(popupUI);
            }
        }
    }


    public static void ShowFriendPVPInfoPopup(Transform parent, User.FriendInfo param)
    {
        FriendPVPInfoPopup popupUI = CreateUI(PopupType.FriendPVPInfoPopup, parent, Vector3.zero) as FriendPVPInfoPopup;
        if (popupUI != null)
        {
            popupUI.SetPopupInfo(PopupType.FriendPVPInfoPopup, param);

            if (!s_popupStack.Contains(popupUI))
            {
                s_popupStack.Add(popupUI);
            }
        }
    }


    public static void ShowMissionListPopup(Transform parent)
    {
        MissionListPopup popupUI = CreateUI(PopupType.MissionListPopup, parent, Vector3.zero) as MissionListPopup;

        if (popupUI != null)
        {
            popupUI.SetPopupInfo(PopupType.MissionListPopup,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 null);

            if (!s_popupStack.Contains(popupUI))
            {
                s_popupStack.Add(popupUI);
            }
        }
    }

    /// <summary>
    /// The popup is configured through the UnitThumbScrollViewPopup component. If the prefab lacks
    /// it, the created object is destroyed at once, so no unconfigured popup stays in the scene
    /// unstacked.
    /// </summary>
    public static void ShowRecuInfoPopup(SolmeVia.SlotData slotData, EventData eventData, Transform parent, Vector3 localPosition)
    {
        EarthKeeperPopupUI popupUI = CreateUI(PopupType.RecuInfoPopup, parent, localPosition);

        var scrollPopup = popupUI.GetComponent<UnitThumbScrollViewPopup>();
        if (scrollPopup != null)
        {
            scrollPopup.SetPopupInfo(PopupType.RecuInfoPopup, slotData, eventData);

            if (!s_popupStack.Contains(scrollPopup))
            {
                s_popupStack.Add(scrollPopup);
            }
        }
        else if (popupUI)
        {
            GameObject.DestroyImmediate(popupUI.gameObject);
        }
    }
    #endregion

    /// <summary>
    /// Same pattern as ShowRecuInfoPopup: it configures the ProductPopup component or destroys the
    /// instance when the component is missing.
    /// </summary>
    public static void ShowProductPopup(Transform parent, ProductData.ProductType productType)
    {
        EarthKeeperPopupUI productPopUI = CreateUI(PopupType.ShopPopup, parent, Vector3.zero);
        var scrollPopup = productPopUI.GetComponent<ProductPopup>();
        if (scrollPopup != null)
        {
            scrollPopup.SetPopupInfo(PopupType.ShopPopup, productType);

            if (!s_popupStack.Contains(scrollPopup))
            {
                s_popupStack.Add(scrollPopup);
            }
        }
        else if (productPopUI)
        {
            GameObject.DestroyImmediate(productPopUI.gameObject);
        }
    }

    #region outgame Popup
    /// <summary>
    /// Looks up the subclass with GetComponent rather than a cast. A prefab without it is destroyed
    /// instead of being left on screen.
    /// </summary>
    public static void ShowMainNoticePopup(Transform parent)
    {
        EarthKeeperPopupUI popupUI = CreateUI(PopupType.MainNoticePopup, parent, Vector3.zero);
        MainNoticePopup mainPopupUI = popupUI.GetComponent<MainNoticePopup>();
        if (mainPopupUI != null)
        {
            mainPopupUI.SetPopupInfo(PopupType.MainNoticePopup,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 null);

            if (!s_popupStack.Contains(mainPopupUI))
            {
                s_popupStack.Add(mainPopupUI);
            }
        }
        else if (popupUI)
        {
            GameObject.DestroyImmediate(popupUI.gameObject);
        }

    }
    /// <summary>
    /// titleImgName and url go into the title and description slots of the generic overload, in
    /// that order.
    /// </summary>
    public static void ShowWebViewPopup(Transform parent, string titleImgName, string url)
    {
        EarthKeeperPopupUI popupUI = CreateUI(PopupType.WebViewPopup, parent, Vector3.zero);
        WebViewPopup webViewPopupUI = popupUI.GetComponent<WebViewPopup>();
        if (webViewPopupUI != null)
        {
            webViewPopupUI.SetPopupInfo(PopupType.WebViewPopup,
                                        titleImgName,
                                        url,
                                        string.Empty,
                                        string.Empty,
                                        null,
                                        null);

            if (!s_popupStack.Contains(webViewPopupUI))
            {
                s_popupStack.Add(webViewPopupUI);
            }
        }
        else if (popupUI)
        {
            GameObject.DestroyImmediate(popupUI.gameObject);
        }

    }

    public static void ShowCreditPopup(Transform parent)
    {
        EarthKeeperPopupUI popupUI = CreateUI(PopupType.CreditPopup, parent, Vector3.zero);
        CreditPopup creditPopupUI = popupUI.GetComponent<CreditPopup>();
        if (creditPopupUI != null)
        {
            creditPopupUI.SetPopupInfo(PopupType.CreditPopup,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 null);

            if (!s_popupStack.Contains(creditPopupUI))
            {
                s_popupStack.Add(creditPopupUI);
            }
        }
        else if (popupUI)
        {
            GameObject.DestroyImmediate(popupUI.gameObject);
        }

    }

    /// <summary>
    /// The four account strings are passed in order into the four string slots after the type.
    /// </summary>
    public static void ShowAccountSelectPopup(string prevUserName, string prevUserLevel, string userName, string userLevel, System.Action okAction, System.Action cancelAction, Transform parent)
    {
        EarthKeeperPopupUI popupUI = CreateUI(PopupType.AccountSelectPopup, parent, Vector3.zero);
        AccountSelectPopup accountSelectPopupUI = popupUI.GetComponent<AccountSelectPopup>();
        if(accountSelectPopupUI != null)
        {
            accountSelectPopupUI.SetPopupInfo(PopupType.AccountSelectPopup,
                                             prevUserName, prevUserLevel, userName, userLevel,
                                             okAction, 
                                             cancelAction);

            if(!s_popupStack.Contains(accountSelectPopupUI))
            {
                s_popupStack.Add(accountSelectPopupUI);
            }
        }
        else if(popupUI)
        {
            GameObject.DestroyImmediate(popupUI.gameObject);
        }

    }

    public static void ShowPurchaseInfoPopup(Transform parent)
    {
        EarthKeeperPopupUI popupUI = CreateUI(PopupType.PurchaseInfoPopup, parent, Vector3.zero);
        PurchaseInfoPopup purchaseInfoPopupUI = popupUI.GetComponent<PurchaseInfoPopup>();
        if(purchaseInfoPopupUI != null)
        {
            purchaseInfoPopupUI.SetPopupInfo(PopupType.PurchaseInfoPopup,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 null);

            if(!s_popupStack.Contains(purchaseInfoPopupUI))
            {
                s_popupStack.Add(purchaseInfoPopupUI);
            }
        }
        else if(popupUI)
        {
            GameObject.DestroyImmediate(popupUI.gameObject);
        }
    }

    /// <summary>
    /// Returns the configured component so the caller can keep using it. Returns null when the
    /// prefab has no ModeSelectPopup, after destroying the instance.
    /// </summary>
    public static ModeSelectPopup ShowModeSelectPopup(Transform parent)
    {
        EarthKeeperPopupUI popupUI = CreateUI(PopupType.ModeSelectPopup, parent, Vector3.zero);
        ModeSelectPopup modeSelectPopupUI = popupUI.GetComponent<ModeSelectPopup>();
        if(modeSelectPopupUI != null)
        {
            modeSelectPopupUI.SetPopupInfo(PopupType.ModeSelectPopup,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 null);

            if(!s_popupStack.Contains(modeSelectPopupUI))
            {
                s_popupStack.Add(modeSelectPopupUI);
            }
        }
        else if(popupUI)
        {
            GameObject.DestroyImmediate(popupUI.gameObject);
        }
        return modeSelectPopupUI;
    }
    #endregion

    #region PVP Popup
    /// <summary>
    /// PVP 랭킹 
    /// </summary>
    /// <param name="parent"></param>
    public static void ShowPVPRewardPopup(Transform parent)
    {
        PVPRewardPopup popupUI = CreateUI(PopupType.PVPRewardPopup, parent, Vector3.zero) as PVPRewardPopup;
        if (popupUI != null)
        {
            popupUI.SetPopupInfo(PopupType.PVPRewardPopup,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 null);

            if (!s_popupStack.Contains(popupUI))
            {
                s_popupStack.Add(popupUI);
            }
        }
    }


    public static void ShowPVPClassPopup(Transform parent)
    {
        PVPClassPopup popupUI = CreateUI(PopupType.PVPClassPopup, parent, Vector3.zero) as PVPClassPopup;
        if (popupUI != null)
        {
            popupUI.SetPopupInfo(PopupType.PVPClassPopup,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 null);

            if (!s_popupStack.Contains(popupUI))
            {
                s_popupStack.Add(popupUI);
            }
        }
    }

    /// <summary>
    /// Uses the base type directly, with no cast, so any popup component on the prefab is accepted.
    /// </summary>
    public static void ShowPVPClassInfoPopup(Transform parent)
    {
        EarthKeeperPopupUI popupUI = CreateUI(PopupType.PVPClassInfoPopup, parent, Vector3.zero);
        if (popupUI != null)
        {
            popupUI.SetPopupInfo(PopupType.PVPClassInfoPopup,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 null);

            if (!s_popupStack.Contains(popupUI))
            {
                s_popupStack.Add(popupUI);
            }
        }
    }


    #endregion

    #region Permission
    public static void ShowPermissionPopup(Transform parent, System.Action closeAction)
    {
        EarthKeeperPopupUI popupUI = CreateUI(PopupType.PermissionPopup, parent, Vector3.zero);

        if (popupUI != null)
        {
            // A null entity matches none of the type checks, so every status panel is hidden. The
            // background is shown, and the same closeAction is stored for both OK and cancel, so
            // either button runs it.
            popupUI.SetPopupInfo(PopupType.PermissionPopup, (Entity)null, true, closeAction, closeAction);

            if (!s_popupStack.Contains(popupUI))
            {
                s_popupStack.Add(popupUI);
            }
        }
    }
    #endregion
    /// <summary>
    /// Cancels the topmost popup, running its cancel action and starting its close. Does nothing
    /// when the list is empty. The popup stays on top until _hideUI removes it, which with a tween
    /// happens only after the tween ends.
    /// </summary>
    public static void HidePopup()
    {
        if (s_popupStack.Count > 0)
        {
            s_popupStack[s_popupStack.Count - 1].OnClickCancel();
        }

    }

    /// <summary>
    /// Chooses the label by whether an icon is given. With an icon, the icon group is shown and
    /// descLabel is preferred, with the centered label hidden. Without one, the icon group is
    /// hidden and descCenterLabel is preferred. Either way it falls back to whichever label exists.
    /// It then plays the tween forward and stores both actions.
    /// </summary>
    virtual public void SetPopupInfo(PopupType popupType, 
                                     string titleText = "", 
                                     string descText = "", 
                                     string iconSpriteName = "", 
                                     string IconText = "", 
                                     System.Action okAction = null, 
                                     System.Action cancelAction = null)
    {
        m_popupType = popupType;

        if (titleLabel != null)
        {
            titleLabel.text = titleText;
        }

        if (iconSpriteName != string.Empty)
        {
            if(imgAlign != null)
            {
                imgAlign.gameObject.SetActive(true);
            }
            if (imgIcon != null)
            {
                imgIcon.spriteName = iconSpriteName;
                // The icon is resized to its sprite, and the amount text is set, before SetAllign
                // is called.
                imgIcon.MakePixelPerfect();
            }

            if (imgLabel != null)
            {
                imgLabel.text = IconText;
            }
            if(imgAlign != null)
            {
                imgAlign.SetAllign();
            }

            if (descLabel != null)
            {
                descLabel.gameObject.SetActive(true);
                descLabel.text = descText;

                if(descCenterLabel != null)
                {
                    descCenterLabel.gameObject.SetActive(false);
                }
            }
            else if (descCenterLabel != null)
            {
                descCenterLabel.gameObject.SetActive(true);
                descCenterLabel.text = descText;
            }
        }
        else
        {
            if(imgAlign != null)
            {
                imgAlign.gameObject.SetActive(false);
            }

            if (descCenterLabel != null)
            {
                descCenterLabel.gameObject.SetActive(true);
                descCenterLabel.text = descText;

                if(descLabel != null)
                {
                    descLabel.gameObject.SetActive(false);
                }
            }
            else if(descLabel != null)
            {
                descLabel.gameObject.SetActive(true);
                descLabel.text = descText;
            }
        }
        // The tween plays forward on every call of this overload, even for a popup already on the
        // list.
        if (movePosition != null)
        {
            movePosition.Play(true);
        }
        // Any actions from an earlier call are replaced, including with null.
        m_okAction = okAction;
        m_cancelAction = cancelAction;
    }

    //짧은 스토리를 위해
    virtual public void SetPopupInfo(PopupType popupType, object param)
    {
        // Only records the type and plays the tween. param is not read here, and any stored
        // actions are left as they were.
        m_popupType = popupType;
        if (movePosition != null)
        {
            movePosition.Play(true);
        }
    }

    //노티피케이션용 리프레시
    virtual protected void Refresh()
    {

    }

    /// <summary>
    /// Walks the list from bottom to top. The base Refresh does nothing, so only popups whose class
    /// overrides it react.
    /// </summary>
    public static void RefreshAll()
    {
        for(int i = 0 ; i < s_popupStack.Count ; ++i)
        {
            s_popupStack[ i ].Refresh();
        }
    }
    
    /// <summary>
    /// Each status panel shows the entity when it is of the panel's type and hides otherwise. Rune
    /// is checked before EKRuneData.
    /// </summary>
    public void SetPopupInfo(PopupType popupType, Entity entity, bool showBG, System.Action okAction, System.Action cancelAction)
    {
        m_popupType = popupType;

        if(backBoard != null)
        {
            backBoard.SetActive(showBG);
        }

        if(statusPanel != null)
        {
            if (entity is Unit)
            {
                statusPanel.ShowUI((Unit)entity);
            }
            else
            {
                statusPanel.HideUI();
            }
        }

        if(heroStatusPanel != null)
        {
            if(entity is Hero)
            {
                heroStatusPanel.ShowUI((Hero)entity);
            }
            else
            {
                heroStatusPanel.HideUI();
            }
        }

        if(runeStatusPanel != null)
        {
            if(entity is Rune)
            {
                runeStatusPanel.ShowUI((Rune)entity);
            }
            else if(entity is EKRuneData)
            {
                runeStatusPanel.ShowUI((EKRuneData)entity);
            }
            else
            {
                runeStatusPanel.HideUI();
            }
        }

        // The entrance tween plays only for popups not yet on the list, so a StatusPopup reused by
        // ShowStatusPopup does not replay it.
        if(movePosition != null && !s_popupStack.Contains(this))
        {
            movePosition.Play(true);
        }
        m_okAction = okAction;
        m_cancelAction = cancelAction;
    }

    /// <summary>
    /// Clearing the action after running it means another click during the exit tween does not run
    /// it again.
    /// </summary>
    public virtual void OnClickOK()
    {
        SoundManager.instance.PlayUISound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString(), false);
        if (m_okAction != null)
        {
            m_okAction();
            m_okAction = null;
        }
        HideUI();
    }

    // 누르면 닫히기 전에 기능을 실행시키고 싶다면 virtual 로 재정의
    public virtual void OnClickCancel()
    {
        // The cancel action runs and is cleared before HideUI, so its work happens while the popup
        // is still in the list.
        SoundManager.instance.PlayUISound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString(), false);
        if (m_cancelAction != null)
        {
            m_cancelAction();
            m_cancelAction = null;
        }

        HideUI();
    }

    /// <summary>
    /// With a tween, destruction waits until the tween played backward finishes and calls _hideUI.
    /// Without one, the popup is removed and destroyed at once.
    /// </summary>
    public virtual void HideUI()
    {
        if (movePosition != null)
        {
            EventDelegate.Add(movePosition.onFinished, _hideUI);
            movePosition.Play(false);
        }
        else
        {
            _hideUI();
        }

    }

    /// <summary>
    /// Removes the popup from the list before destroying it, so the list never keeps a destroyed
    /// popup. Then it asks Unity to unload unused assets and forces a garbage collection.
    /// </summary>
    public virtual void _hideUI()
    {
        if(s_popupStack.Contains(this))
        {
            s_popupStack.Remove(this);
        }
        GameObject.DestroyImmediate(gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
