/*
 * Lobby panel that copies EFC.rewards into its reward rows, pairing entries and rows by index;
 * ShowUI ignores its arguments and does the same as Refresh.
 */
using UnityEngine;
using BestHTTP;

public class RewardInfos : LobbyUI
{
    public RewardInfo[] rewardInfos;
    
    public override void ShowUI(params object[] datas)
    {
        if (EFC.rewards != null)
        {
            // Stops at the shorter of the two lists, so extra rows keep their old content; with
            // null rewards nothing changes.
            for (int i = 0; i < rewardInfos.Length && i < EFC.rewards.Count; ++i)
            {
                rewardInfos[i].SetInfo(EFC.rewards[i].startRank, EFC.rewards[i].endRank, EFC.rewards[i].takeType, EFC.rewards[i].takeValue);
            }
        }
    }

    public override void Refresh()
    {
        if (EFC.rewards != null)
        {
            for (int i = 0; i < rewardInfos.Length && i < EFC.rewards.Count; ++i)
            {
                rewardInfos[i].SetInfo(EFC.rewards[i].startRank, EFC.rewards[i].endRank, EFC.rewards[i].takeType, EFC.rewards[i].takeValue);
            }
        }
    }
}
