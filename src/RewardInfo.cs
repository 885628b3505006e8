/*
 * Fills one row of a reward table with an icon, a value and a rank range.
 */
using UnityEngine;
using BestHTTP;
using System.Text;

public class RewardInfo : MonoBehaviour
{
    public UILabel rankLabel;
    public UISprite rewardIcon;
    public UILabel rewardValue;
    
    /// <summary>
    /// Gold, stone and friend points show the number. Unit and rune rewards treat rewardValue as an
    /// ID and show the looked-up name, shortened through Util.ClampContentForNGUILabel. Other types
    /// change only the icon and leave the value label as it was.
    /// </summary>
    public void SetInfo(int startRank, int endRank, TakeType rewardType, int rewardValue)
    {
        switch(rewardType)
        {
            case TakeType.gold:
                rewardIcon.spriteName = "message_icon_gold";
                this.rewardValue.text = string.Format("{0}", rewardValue);
                break;
            case TakeType.stone:
                rewardIcon.spriteName = "message_icon_godstone";
                this.rewardValue.text = string.Format("{0}", rewardValue);
                break;
            case TakeType.unit:
                rewardIcon.spriteName = "message_icon_character";
                Util.ClampContentForNGUILabel(this.rewardValue, UnitTable.playerUnitDataList[rewardValue].name, 0.7f);
                break;
            case TakeType.rune:
                rewardIcon.spriteName = "mission_icon_rune";
                Util.ClampContentForNGUILabel(this.rewardValue, EKRuneTable.GetData(rewardValue).name, 0.7f);
                break;
            case TakeType.friendPoint:
                rewardIcon.spriteName = "message_icon_friendship";
                this.rewardValue.text = string.Format("{0}", rewardValue);
                break;
            default:
                rewardIcon.spriteName = "message_icon_admin";
                break;
        }

        StringBuilder sb = new StringBuilder();
        sb.Append(string.Format(LangPack.Get("Rank"), startRank));
        
        // Example: ranks 4 and 10 give the Rank text for 4, a tilde, then the Rank text for 10. An
        // endRank of -1 leaves the text ending in the tilde, and equal ranks give a single rank.
        if (startRank != endRank)
        {
            sb.Append("~");

            if (endRank != -1)
            {
                sb.Append(string.Format(LangPack.Get("Rank"), endRank));
            }
        }

        rankLabel.text = sb.ToString();
    }
}
