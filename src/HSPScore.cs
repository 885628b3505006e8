using System;

using NE.Hsp;

/// <summary>
/// HSPScore delegate.
/// </summary>
public class HSPScore : IDisposable
{
    /// <summary>
    /// The index names an object held on the native side. Every getter passes it to
    /// HspNativeBridge, so this wrapper holds no score data itself.
    /// </summary>
    private int _index;

    /// <summary>
    /// Initializes a new instance of the <see cref="HSPScore"/> class.
    /// </summary>
    /// <param name="index">Index.</param>
    public HSPScore(int index)
    {
        this._index = index;
    }

    /// <summary>
    /// Releases instance HSPScore
    /// If Dispose() not called, instance not releases until application ends.
    /// </summary>
    public void Dispose()
    {
        // Releases the native object behind _index. The field keeps its value, so getters called
        // afterwards still send the same index to the bridge.
        HspNativeBridge.ReleaseObject(_index);
    }

    /// <summary>
    /// Gets the score.
    /// </summary>
    /// <returns>The score.</returns>
    public double GetScore()
    {
        // The type argument tells the bridge how to convert the native value, so it has to match
        // the action: double here, int for grades, long for member numbers.
        return HspNativeBridge.RankingScoreGet<double>(HspNativeBridge.RankingScoreAction.GET_SCORE, _index);
    }

    /// <summary>
    /// Gets the grade.
    /// </summary>
    /// <returns>The grade.</returns>
    public int GetGrade()
    {
        return HspNativeBridge.RankingScoreGet<int>(HspNativeBridge.RankingScoreAction.GET_GRADE, _index);
    }

    /// <summary>
    /// Gets the change grade.
    /// </summary>
    /// <returns>The change grade.</returns>
    public int GetChangeGrade()
    {
        return HspNativeBridge.RankingScoreGet<int>(HspNativeBridge.RankingScoreAction.GET_CHANGE_GRADE, _index);
    }

    /// <summary>
    /// Gets the member no.
    /// </summary>
    /// <returns>The member no.</returns>
    public long GetMemberNo()
    {
        return HspNativeBridge.RankingScoreGet<long>(HspNativeBridge.RankingScoreAction.GET_MEMBER_NO, _index);
    }

	[Obsolete("GetExtraData() is deprecated.", false)]
    public string GetExtraData()
    {
		return HspNativeBridge.RankingScoreGet<string>(HspNativeBridge.RankingScoreAction.GET_EXTRA_DATA, _index);
    }
}
