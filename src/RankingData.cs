/// <summary>
/// Grid list entry that wraps a single User.FriendInfo for ranking.
/// </summary>
public class RankingData : ListDataBase
{

    public User.FriendInfo friendInfo;

    public RankingData(User.FriendInfo friendInfo)
    {
        this.friendInfo = friendInfo;
    }
}
