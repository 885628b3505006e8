/*
 * Shows the loading screen with a random tip from the language pack and a random player unit
 * model, and hides both again. ShowUI counts the consecutive LoadingTip keys once and keeps that
 * count. HideModel and ShowModel toggle only the model.
 */
using UnityEngine;

public class LoadingTipScreen : MonoBehaviour {
    /// <summary>
    /// 로딩화면 팁메세지만 출력하면 하면 로딩도중 심심할수 있으니
    /// 코스튬 애니메이션 뿌려줄라고 하는 데...;;
    /// 랜덤으로하다보니 원치 않을떄는 여러모로 난감해서... 라드단이 애니메이션 감지해주면 될것같기도한데.. 일단 수동추가가 무난하지 않을까하고 생각해봤습니다.
    /// </summary>
    public UILabel tipLabel;
    public UnitInfoUI unitInfoUI;
    public AutoAlpaAnimte loadIcon;


    int LoadingTipCount = -1;
    public void ShowUI()
    {
        gameObject.SetActive(true);

        int rand = -1;
        // The first call counts LoadingTip0, LoadingTip1 and so on up to the first missing key,
        // then steps back one. With LoadingTip0 to LoadingTip4 present, the count becomes 4. The
        // search stops at 100, and later calls reuse the stored count.
        if (LoadingTipCount < 0)
        {
            LoadingTipCount = 0;
            while (LoadingTipCount < 100)
            {
                if (!LangPack.ContainsKey(string.Format("LoadingTip{0}", LoadingTipCount)))
                {
                    LoadingTipCount--;
                    break;
                }
                ++LoadingTipCount;
            }
        }
        // A count of 0 or less leaves the tip text unchanged; otherwise Util.Rand(0, count) picks
        // the tip index.
        if (LoadingTipCount > 0)
        {
            rand = Util.Rand(0, LoadingTipCount);
            tipLabel.text = LangPack.Get(string.Format("LoadingTip{0}", rand));
        }

        var unitcount = UnitTable.playerUnitDataList.Values;

        System.Collections.Generic.List<UnitData> Datalist = new System.Collections.Generic.List<UnitData>();
        foreach (var d in unitcount)
        {
            // Units with an ID of 901 or above are left out of the model pick.
            if (d.unitID >= 901)
                continue;
            Datalist.Add(d);
        }

        rand = Util.Rand(0, Datalist.Count - 1);
            loadIcon.Play();
            unitInfoUI.ShowUI(Datalist[rand], 650, false);
    }

    public void HideModel()
    {
        unitInfoUI.modelParent.gameObject.SetActive(false);
    }

    public void ShowModel()
    {
        unitInfoUI.modelParent.gameObject.SetActive(true);
    }

    public void HideUI()
    {
        gameObject.SetActive(false);
        loadIcon.Stop();
        unitInfoUI.HideUI();
    }
}
