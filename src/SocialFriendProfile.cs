using System;

using NE.Hsp;

/// <summary>
/// HSPSocial friend profile.
/// </summary>
public class SocialFriendProfile : IDisposable
{
    /// <summary>
    /// This index names a native object. Instances reach callers in the list passed to
    /// HSPLoadFriendsCB.onCompletion.
    /// </summary>
    private int _index;

    /// <summary>
    /// Initializes a new instance of the <see cref="SocialFriendProfile"/> class.
    /// </summary>
    /// <param name="index">Index.</param>
    public SocialFriendProfile(int index)
    {
        this._index = index;
    }

    /// <summary>
    /// Releases instance SocialFriendProfile
    /// If Dispose() not called, instance not releases until application ends.
    /// </summary>
    public void Dispose()
    {
        // Every profile in that list holds its own native object, so each one needs disposing.
        HspNativeBridge.ReleaseObject(_index);
    }

    /// <summary>
    /// Gets the social identifier.
    /// </summary>
    /// <returns>The social identifier.</returns>
    public string GetSocialId()
    {
        // Each getter reads from the bridge on every call and caches nothing. Calls after Dispose
        // still send the released index.
        return HspNativeBridge.SocialGet<string>(HspNativeBridge.SocialGetAction.GET_ID, _index);
    }

    /// <summary>
    /// Gets the social nickname.
    /// </summary>
    /// <returns>The social nickname.</returns>
    public string GetSocialNickname()
    {
        return HspNativeBridge.SocialGet<string>(HspNativeBridge.SocialGetAction.GET_NICKNAME, _index);
    }

    /// <summary>
    /// Gets the social photo URL.
    /// </summary>
    /// <returns>The social photo URL.</returns>
    public string GetSocialPhotoUrl()
    {
        return HspNativeBridge.SocialGet<string>(HspNativeBridge.SocialGetAction.GET_PHOTO_URL, _index);
    }
}
