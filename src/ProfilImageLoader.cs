/*
 * Static helpers that put a user's profile texture on an NGUI UITexture or a Renderer. Both public
 * SetImgae overloads funnel into _SetImgae, which falls back to a supplied or lazily loaded
 * default texture. For a real profile texture with roundCorner above 0.01, it builds a copy with
 * transparent corners and caches it per source texture in a dictionary shared across calls.
 */
using UnityEngine;
using BestHTTP;
using System.Collections.Generic;
using System;

public class ProfilImageLoader
{
    #region Member Variables

    private const int IMAGE_AGE = 7;
    private const int IMAGE_HEIGHT = 100;
    private const int IMAGE_WIDTH = 100;

    #endregion


    #region Static Variables

    private static Texture2D defaultPhoto;
    /// <summary>
    /// Keyed by the source texture reference and never cleared. The roundCorner of the first
    /// request wins, since later calls with another value get the cached copy.
    /// </summary>
    private static Dictionary<Texture2D, Texture2D> m_cachedRoundTexture = new Dictionary<Texture2D, Texture2D>();
    private static Action m_cacheImageCallback = null;

    #endregion

    #region Static functions

    public static Texture2D GetDefaultTexture()
    {
        if (defaultPhoto == null)
        {
            // Loaded once and kept in the static field for later calls.
            defaultPhoto = ResourcesManager.LoadAsset<Texture2D>(AssetManager.AssetBundleType.None, "UITexture/photo_default");
        }

        return defaultPhoto;
    }

    public static void SetImgae(User.FriendInfo userInfo, Renderer renderer, float roundCorner = 0f, Texture2D defaultTexture = null)
    {
        _SetImgae(userInfo, renderer, null, roundCorner, defaultTexture);
    }

    public static void SetImgae(User.FriendInfo userInfo, UITexture uiTexture, float roundCorner = 0, Texture2D defaultTexture = null)
    {
        _SetImgae(userInfo, null, uiTexture, roundCorner, defaultTexture);
    }

    private static void _SetImgae(User.FriendInfo userInfo, Renderer renderer, UITexture uiTexture, float roundCorner, Texture2D defaultTexture = null)
    {
        if (userInfo == null)
        {
            return;
        }

        Texture2D texture = userInfo.GetProfilTexture();

        // Default textures are returned as they are and never get rounded corners.
        if (texture == null)
        {
            if (defaultTexture != null)
            {
                texture = defaultTexture;
            }
            else
            {
                texture = GetDefaultTexture();
            }
        }
        else if (roundCorner > 0.01f)
        {
            if (m_cachedRoundTexture.ContainsKey(texture) == false)
            {
                Color32 fillColor = new Color(1, 1, 1, 0);

                float w = texture.width;
                float h = texture.height;

                // The 100×100 size is only a starting point: LoadImage resizes the texture to the
                // PNG's dimensions, and EncodeToPNG needs the source texture to be readable.
                Texture2D newTexture = new Texture2D(IMAGE_WIDTH, IMAGE_HEIGHT, TextureFormat.ARGB32, false, false);
                
                newTexture.LoadImage(texture.EncodeToPNG());
                
                // Corner radii in pixels along each axis. Example: a 100×100 texture with
                // roundCorner 0.1 gives x = y = 10.
                float x = w * roundCorner;
                float y = h * roundCorner;

                // Walks the angle from 0 to a full turn in steps of a tenth of a pixel at width w,
                // so adjacent arc points land in neighbouring columns. Each quarter of the turn
                // handles one corner.
                for (float i = 0; i <= 1; i += 1f / w / 10f)
                {
                    if (0 <= i && i <= 0.25f)
                    {
                        // The arc point around the corner centre (w − x, h − y); with the example,
                        // it runs from (100, 90) to (90, 100). Every pixel from the arc to the
                        // edge in that column is made transparent.
                        float qx = Mathf.Cos(i * Mathf.PI * 2f) * x + w - x;
                        float qy = Mathf.Sin(i * Mathf.PI * 2f) * y + h - y;

                        for (float k = qy; k <= h; k++)
                        {
                            // Rows are mirrored with h − k − 1, so the loops whose qy lies near h
                            // clear the low rows of the texture and those near 0 clear the high
                            // rows.
                            newTexture.SetPixel((int)qx, (int)(h - k - 1), fillColor);
                        }
                    }

                    if (0.25f <= i && i <= 0.5f)
                    {
                        float qx = Mathf.Cos(i * Mathf.PI * 2f) * x + x;
                        float qy = Mathf.Sin(i * Mathf.PI * 2f) * y + h - y;

                        for (float k = qy; k <= h; k++)
                        {
                            newTexture.SetPixel((int)qx, (int)(h - k - 1), fillColor);
                        }
                    }

                    if (0.5f <= i && i <= 0.75f)
                    {
                        float qx = Mathf.Cos(i * Mathf.PI * 2f) * x + x;
                        float qy = Mathf.Sin(i * Mathf.PI * 2f) * y + y;

                        // Lower half of the turn: the column is cleared from row 0 up to the arc,
                        // mirroring the upper-half loops.
                        for (float k = 0; k <= qy; k++)
                        {
                            newTexture.SetPixel((int)qx, (int)(h - k - 1), fillColor);
                        }
                    }

                    if (0.75f <= i && i <= 1f)
                    {
                        float qx = Mathf.Cos(i * Mathf.PI * 2f) * x + w - x;
                        float qy = Mathf.Sin(i * Mathf.PI * 2f) * y + y;

                        for (float k = 0; k <= qy; k++)
                        {
                            newTexture.SetPixel((int)qx, (int)(h - k - 1), fillColor);
                        }
                    }
                }
                // Apply uploads the SetPixel changes; without it the cleared corners would not
                // show.
                newTexture.Apply();

                m_cachedRoundTexture.Add(texture, newTexture);
                texture = newTexture;
            }
            else
            {
                texture = m_cachedRoundTexture[texture];
            }
        }

        // A UITexture wins when both targets are given, but the public overloads pass only one.
        if (uiTexture != null)
        {
            uiTexture.mainTexture = texture;
        }
        else if (renderer != null && renderer.material != null)
        {
            // A new material copied from the renderer's current one is given the texture and
            // assigned, so the previous material object is not modified.
            Material newMat = new Material(renderer.material);
            newMat.mainTexture = texture;
            renderer.material = newMat;
        }
    }
    #endregion
}
