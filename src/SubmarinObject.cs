/*
 * A background submarine that, once started, slides along x every frame and wraps from one side of
 * the map to the other while its Spine animation loops. CreateSubmarinObject spawns it from the
 * stage prefab bundle. StartMove sets the map width and starts movement, and Stop halts movement,
 * clears the tracks and disables the skeleton.
 */
using UnityEngine;
using Spine.Unity;

public class SubmarinObject : MonoBehaviour
{
    public SkeletonAnimation submarinModel;

    private float m_mapSize;
    public float speed;
    private bool m_isStart = false;
    protected Transform m_cachedTransform;
    /// <summary>
    /// Margin past either map edge that the submarine travels before it wraps.
    /// </summary>
    private float m_repositionDistance = 3f;

    /// <summary>
    /// Multiplier applied on top of speed in every frame.
    /// </summary>
    public float baseSpeed = 1f;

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

    public static SubmarinObject CreateSubmarinObject()
    {
        GameObject prefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab_Stage, "Stage/SubMarin");
        SubmarinObject submarinObj = null;

        // Returns null when the prefab fails to load.
        if (prefab)
        {
            GameObject spawn = (GameObject)GameObject.Instantiate(prefab);
            submarinObj = spawn.GetComponent<SubmarinObject>();
        }

        return submarinObj;
    }

    /// <summary>
    /// This overload keeps whatever speed is already set, such as the inspector value.
    /// </summary>
    public void StartMove(float mapSize)
    {
        m_isStart = true;
        m_mapSize = mapSize;

        submarinModel.enabled = true;
        submarinModel.state.SetAnimation(0, "animation", true);
    }

    public void StartMove(float mapSize, float speed)
    {
        m_isStart = true;
        m_mapSize = mapSize;
        this.speed = speed;

        submarinModel.enabled = true;
        submarinModel.state.SetAnimation(0, "animation", true);
    }

    public void Stop()
    {
        m_isStart = false;

        if (submarinModel.state != null)
        {
            submarinModel.state.ClearTracks();
        }

        submarinModel.enabled = false;
    }

    private void Update()
    {
        if (m_isStart)
        {
            // The sign of speed sets the direction of travel, and baseSpeed scales it.
            cachedTransform.Translate(new Vector3(speed * Time.deltaTime * baseSpeed, 0, 0));

            if (speed > 0)
            {
                if (cachedTransform.localPosition.x > m_mapSize + m_repositionDistance)
                {
                    // Any overshoot past the right bound is carried over to the left; e.g. mapSize
                    // 20 and x 23.2 give -2.8.
                    cachedTransform.localPosition = new Vector3(-m_repositionDistance + (cachedTransform.localPosition.x - (m_mapSize + m_repositionDistance)), cachedTransform.localPosition.y, cachedTransform.localPosition.z);
                }
            }
            else
            {
                // Zero speed also takes this branch; for mapSize 20 and x -3.2, the formula below
                // gives 29.2.
                if (cachedTransform.localPosition.x < -m_repositionDistance)
                {
                    cachedTransform.localPosition = new Vector3(m_mapSize + m_repositionDistance + (m_repositionDistance - cachedTransform.localPosition.x), cachedTransform.localPosition.y, cachedTransform.localPosition.z);
                }
            }
        }
    }
}
