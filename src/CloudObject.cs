/*
 * Cloud sprites are built from a prefab plus a numbered texture, then drift along local x once
 * StartMove is called. Update moves them each frame by speed times baseSpeed per second. Past the
 * map's right edge plus a margin, a cloud wraps back to just left of zero and raises onRestart.
 * Stop pauses the drift.
 */
using UnityEngine;

public class CloudObject : MonoBehaviour
{
    public SpriteRenderer cloudSprite;
    /// <summary>
    /// Right-hand bound used by Update's wrap test; set only through StartMove.
    /// </summary>
    private float m_mapSize;
    public float speed;

    public float baseSpeed = 1f;
    /// <summary>
    /// Margin beyond each side of the map, so clouds leave and re-enter off the edges.
    /// </summary>
    private float m_repositionDistance = 3f;
    private bool m_isStart;

    protected Transform m_cachedTransform;

    public System.Action onRestart;

    public Transform cachedTransform
    {
        get
        {
            if (m_cachedTransform == null)
            {
                m_cachedTransform = transform;
            }
            return m_cachedTransform;
        }
    }

    /// <summary>
    /// 创造云对象
    /// </summary>
    public static CloudObject CreateCloudObject(int cloudType)
    {
        GameObject clodObject = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.None, "Cloud/Cloud");
        CloudObject cloud = null;
        // If the prefab fails to load, null is returned and no texture is loaded.
        if (clodObject)
        {
            GameObject go = GameObject.Instantiate<GameObject>(clodObject);
            cloud = go.GetComponent<CloudObject>();
            // For example, cloudType 3 gives "Cloud/cloud_3"; the sprite covers the whole texture
            // with a centred pivot.
            Texture2D texture2D = ResourcesManager.LoadAsset<Texture2D>(AssetManager.AssetBundleType.None, string.Format("Cloud/cloud_{0}", cloudType));
            cloud.cloudSprite.sprite = Sprite.Create(texture2D, new Rect(0f, 0f, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
        }
        return cloud;
    }

    /// <summary>
    /// 创造世界地图云对象
    /// </summary>
    public static CloudObject CreateWorldMapCloudObject(int cloudType)
    {
        GameObject clodObject = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.None, "Stage/Cloud");
        CloudObject cloud = null;
        if (clodObject)
        {
            GameObject go = GameObject.Instantiate<GameObject>(clodObject);
            cloud = go.GetComponent<CloudObject>();
            Texture2D texture2D = ResourcesManager.LoadAsset<Texture2D>(AssetManager.AssetBundleType.None, string.Format("WorldMap/map_cloud_{0}", cloudType));
            cloud.cloudSprite.sprite = Sprite.Create(texture2D, new Rect(0f, 0f, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
        }
        return cloud;
    }

    /// <summary>
    /// 开始移动
    /// </summary>
    public void StartMove(float mapSize)
    {
        m_isStart = true;
        m_mapSize = mapSize;
    }

    public void StartMove(float mapSize, float speed)
    {
        m_isStart = true;
        m_mapSize = mapSize;

        this.speed = speed;

        // Faster clouds are drawn smaller: speed 0.2 gives scale 0.9, and any speed of 0.5 or more
        // gives the 0.6 floor. Only the sprite child is scaled, not the moving root.
        cloudSprite.transform.localScale = Vector3.one * Mathf.Max(1.1f - speed, 0.6f);
    }

    /// <summary>
    /// 停止移动
    /// </summary>
    public void Stop()
    {
        m_isStart = false;
    }

    void Update()
    {
        if (m_isStart == true)
        {
            cachedTransform.Translate(new Vector3(speed * Time.deltaTime * baseSpeed, 0, 0));
            if (cachedTransform.localPosition.x > m_mapSize + m_repositionDistance)
            {
                // The overshoot is kept to preserve spacing. For example, with mapSize 10 and x at
                // 13.4, the cloud moves to -3 + 0.4 = -2.6.
                cachedTransform.localPosition = new Vector3(-m_repositionDistance + (cachedTransform.localPosition.x - (m_mapSize + m_repositionDistance)), cachedTransform.localPosition.y, cachedTransform.localPosition.z);
                if (onRestart != null)
                {
                    onRestart();
                }
            }
        }
    }
}
