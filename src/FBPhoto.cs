/*
 * Shows a friend's profile image on a renderer. Awake finds a renderer if none is assigned and
 * loads one default texture that all instances share.
 */
using UnityEngine;

public class FBPhoto : MonoBehaviour {
    public Renderer m_photoRenderer;
    public int size = 128;

    private static Texture2D defaultPhoto;

    public void Awake() {
        if ( m_photoRenderer == null ) {
            m_photoRenderer = GetComponent<Renderer>();
        }
        if ( defaultPhoto == null ) {
            defaultPhoto = ResourcesManager.LoadAsset<Texture2D>( AssetManager.AssetBundleType.None, "UITexture/photo_default" );
        }
    }

    public void SetUserInfo( User.FriendInfo user ) {
        if ( m_photoRenderer != null ) {
            // Skipped when no renderer exists; the image comes from the friend's URL through
            // ImageLoader.
            ImageLoader.DisplayImage( m_photoRenderer, user.GetImgURL(), 0.5f );
        }
    }
}
