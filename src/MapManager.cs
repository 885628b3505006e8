/*
 * Builds the stage backdrop around a single scene-wide MapManager. Awake registers the static
 * instance and finds or creates four child containers named Background, Sky, nearObj and farObj.
 * The LoadMapData coroutine then turns the stage's map type into the camera clear colour, an
 * optional particle effect and a set of type selectors. It lays the numbered stage textures end to
 * end under Background and sizes the sky plane, sun, clouds or submarines from their total width.
 * It also adds the near, far and map-object prefabs the map type selects. LoadMapData relies on
 * the containers Awake creates, and it builds at most once per instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance, set in Awake. OnDestroy clears it unconditionally, so destroying
    /// any MapManager leaves Instance null.
    /// </summary>
    static private MapManager s_instance;

    /// <summary>
    /// Parent of the stage sprite strips and the optional map object.
    /// </summary>
    Transform m_backGround;
    /// <summary>
    /// Parent of the sky plane, sun, clouds and submarines.
    /// </summary>
    Transform m_sky;
    /// <summary>
    /// Set on the first LoadMapData run and never reset, so later calls on the same instance build
    /// nothing.
    /// </summary>
    bool m_isLoad;

    /// <summary>
    /// Null until some MapManager has run Awake and again after OnDestroy.
    /// </summary>
    public static MapManager Instance
    {
        get
        {
            return s_instance;
        }
    }


    /// <summary>
    /// The created Background container sits at world y equal to the negative of this value, 0.90
    /// units below the origin.
    /// </summary>
    float defaultBottomMargin = 0.90f;
    
    /// <summary>
    /// Containers for the near and far map prefabs; only this class assigns them.
    /// </summary>
    public Transform nearObj { get; private set; }
    public Transform farObj { get; private set; }

    /// <summary>
    /// Reuses any existing child with the expected name, keeping its authored transform. Only newly
    /// created containers get the default placement. The parent is assigned before position, and
    /// position is world space, so the manager's own offset does not move them.
    /// </summary>
    void Awake()
    {
        s_instance = this;

        // FindChild searches direct children only, so a deeper "Background" is not reused.
        m_backGround = transform.FindChild("Background");
        if (m_backGround == null)
        {
            m_backGround = new GameObject("Background").transform;
            m_backGround.parent = transform;
            m_backGround.localScale = Vector3.one;
            m_backGround.position = new Vector3(0f, -defaultBottomMargin, 150f);
        }

        m_sky = transform.FindChild("Sky");
        if (m_sky == null)
        {
            m_sky = new GameObject("Sky").transform;
            m_sky.parent = transform;
            m_sky.localScale = Vector3.one;
            m_sky.position = new Vector3(0f, 4f, 160f);
        }


        nearObj = transform.FindChild("nearObj");
        if (nearObj == null)
        {
            nearObj = new GameObject("nearObj").transform;
            nearObj.parent = transform;
            nearObj.localScale = Vector3.one;
            nearObj.position = Vector3.zero;
        }

        farObj = transform.FindChild("farObj");
        if (farObj == null)
        {
            farObj = new GameObject("farObj").transform;
            farObj.parent = transform;
            farObj.localScale = Vector3.one;
            farObj.position = Vector3.zero;
        }
    }


    /// <summary>
    /// Clears the singleton whichever MapManager is destroyed.
    /// </summary>
    void OnDestroy()
    {
        s_instance = null;
    }

    /// <summary>
    /// Run through StartCoroutine after Awake, because it writes into the containers Awake
    /// prepares. It also needs CameraManObject.Instance.ingameCamera to exist. Only the first call
    /// builds the stage; any later call goes straight to the final yield break.
    /// </summary>
    public IEnumerator LoadMapData(StageData stageData)
    {
        if( m_isLoad == false )
        {
            m_isLoad = true;
            // Collects the sprites first so the placing loop knows how many strips exist.
            List<Sprite> mapSprites = new List<Sprite>();
            // The defaults below apply when the map type matches no case: sky 0, sun 0, cloud 0,
            // all other selectors -1, and the camera colour left unchanged. A value of -1 means
            // that element is skipped further down.
            int skyType = 0;
            int cloudType = 0;
            int sunType = 0;
            int submarinType = -1;
            int nearMapType = -1;
            int farMapType = -1;
            int mapObjType = -1;
            // Caps the type at 400: a stage type of 999 is treated as 400. Types with no case,
            // such as 50 or 300, keep the defaults.
            int mapType = Mathf.Min(stageData.mapType, 400);
            // This override replaces the stage's type with 10. That affects the texture bundle and
            // paths below as well as the switch, since mapType is used for all of them.
            if(Synopsys.showSynopsys)
            {
                mapType = 10;
            }
            // Each case sets the camera background colour together with the sky, sun, cloud,
            // submarine, near, far and map-object selectors. Some cases also spawn a particle
            // effect.
            switch (mapType)
            {
                // The effect is parented to the in-game camera so it travels with the view. Its
                // localPosition is relative to the camera.
                case 0:
                    {
                        var prefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Particle_ParticleSystem, "ParticleSystem/stage_dust");
                        var effectObject = Instantiate(prefab);
                        effectObject.transform.parent = CameraManObject.Instance.ingameCamera.transform;
                        effectObject.transform.localPosition = new Vector3(0f, 1.2f, -0.4f);
                    }

                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(134f / 255f, 165f / 255f, 168f / 255f, 255f / 255f);
                    skyType = 0;
                    sunType = 0;
                    cloudType = 0;
                    break;
                case 1:
                case 2:
                case 3:
                case 5:
                    skyType = 1;
                    sunType = 0;
                    cloudType = 0;
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(133f / 255f, 223f / 255f, 249f / 255f, 255f / 255f);
                    break;
                case 4:
                    skyType = 2;
                    sunType = -1;
                    cloudType = -1;
                    submarinType = 0;
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(18f / 255f, 141f / 255f, 236f / 255f, 255f / 255f);
                    break;
                case 6:
                    skyType = 3;
                    sunType = 1;
                    cloudType = 1;
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(3f / 255f, 26f / 255f, 41f / 255f, 255f / 255f);
                    break;
                case 7:
                    skyType = 4;
                    sunType = -1;
                    cloudType = -1;
                    submarinType = 0;
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(8f / 255f, 67f / 255f, 159f / 255f, 255f / 255f);
                    break;
                case 8:
                    skyType = 1;
                    sunType = 0;
                    cloudType = 0;
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(133f / 255f, 223f / 255f, 249f / 255f, 255f / 255f);
                    break;
                case 9:
                    skyType = 6;
                    sunType = 0;
                    cloudType = 0;
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(162f / 255f, 183f / 255f, 199f / 255f, 255f / 255f);
                    break;
                case 10:
                    {
                        var prefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Particle_ParticleSystem, "ParticleSystem/stage_dust");
                        var effectObject = Instantiate(prefab);
                        effectObject.transform.parent = CameraManObject.Instance.ingameCamera.transform;
                        effectObject.transform.localPosition = new Vector3(0f, 1.2f, -0.4f);
                    }
                    skyType = 5;
                    sunType = -1;
                    cloudType = -1;
                    nearMapType = 0;
                    farMapType = 0;
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(1f / 255f, 12f / 255f, 26f / 255f, 255f / 255f);
                    break;
                case 11:
                    {
                        var prefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Particle_ParticleSystem, "ParticleSystem/stage_dust");
                        var effectObject = Instantiate(prefab);
                        effectObject.transform.parent = CameraManObject.Instance.ingameCamera.transform;
                        effectObject.transform.localPosition = new Vector3(0f, 1.2f, -0.4f);
                    }
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(135f / 255f, 166f / 255f, 169f / 255f, 255f / 255f);
                    skyType = 0;
                    sunType = 0;
                    cloudType = 0;
                    break;
                case 12:
                    {
                        // Same camera-attached effect pattern as the dust cases, using the snow
                        // prefab placed 3.2 units above the camera instead of 1.2.
                        var prefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Particle_ParticleSystem, "ParticleSystem/effect_snow");
                        var effectObject = Instantiate(prefab);
                        effectObject.transform.parent = CameraManObject.Instance.ingameCamera.transform;
                        effectObject.transform.localPosition = new Vector3(0f, 3.2f, -0.4f);
                    }
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(138f / 255f, 224f / 255f, 249f / 255f, 255f / 255f);
                    skyType = 1;
                    sunType = 0;
                    cloudType = 0;
                    break;
                case 13:
                    {
                        var prefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Particle_ParticleSystem, "ParticleSystem/effect_snow");
                        var effectObject = Instantiate(prefab);
                        effectObject.transform.parent = CameraManObject.Instance.ingameCamera.transform;
                        effectObject.transform.localPosition = new Vector3(0f, 3.2f, -0.4f);
                    }
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(122f / 255f, 159f / 255f, 188f / 255f, 255f / 255f);
                    skyType = 8;
                    sunType = 0;
                    cloudType = 0;
                    break;
                case 14:
                    skyType = 5;
                    sunType = 1;
                    cloudType = 1;
                    farMapType = 0;
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(1f / 255f, 12f / 255f, 26f / 255f, 255f / 255f);
                    break;
                case 15:
                    {
                        var prefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Particle_ParticleSystem, "ParticleSystem/effect_snow");
                        var effectObject = Instantiate(prefab);
                        effectObject.transform.parent = CameraManObject.Instance.ingameCamera.transform;
                        effectObject.transform.localPosition = new Vector3(0f, 3.2f, -0.4f);
                    }
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(122f / 255f, 159f / 255f, 188f / 255f, 255f / 255f);
                    skyType = 8;
                    sunType = 0;
                    cloudType = 0;
                    break;
                case 16:
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(138f / 255f, 224f / 255f, 249f / 255f, 255f / 255f);
                    skyType = 1;
                    sunType = 0;
                    cloudType = 0;
                    break;
                case 17:
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(122f / 255f, 159f / 255f, 188f / 255f, 255f / 255f);
                    skyType = 8;
                    sunType = 0;
                    cloudType = 0;
                    break;
                case 18:
                    skyType = 5;
                    sunType = 1;
                    cloudType = 1;
                    farMapType = 0;
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(1f / 255f, 12f / 255f, 26f / 255f, 255f / 255f);
                    break;
                case 19:
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(75f / 255f, 178f / 255f, 180f / 255f, 255f / 255f);
                    skyType = 9;
                    sunType = 0;
                    cloudType = 0;
                    break;
                case 20:
                    {
                        var prefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Particle_ParticleSystem, "ParticleSystem/effect_snow");
                        var effectObject = Instantiate(prefab);
                        effectObject.transform.parent = CameraManObject.Instance.ingameCamera.transform;
                        effectObject.transform.localPosition = new Vector3(0f, 3.2f, -0.4f);
                    }
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(122f / 255f, 159f / 255f, 188f / 255f, 255f / 255f);
                    skyType = 8;
                    sunType = 0;
                    cloudType = 0;
                    break;
                case 100:
                    skyType = 6;
                    sunType = 0;
                    cloudType = 0;
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(162f / 255f, 183f / 255f, 199f / 255f, 255f / 255f);
                    break;
                case 101:
                    skyType = 7;
                    sunType = -1;
                    cloudType = -1;
                    nearMapType = 1;
                    farMapType = 1;
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(0f, 0f, 0f, 1f);
                    break;
                // The only case that selects a map object, and one of the cases that show clouds
                // without a sun.
                case 400:
                    skyType = 5;
                    sunType = -1;
                    cloudType = 1;
                    nearMapType = -1;
                    farMapType = -1;
                    mapObjType = 0;
                    CameraManObject.Instance.ingameCamera.ScreenCamera.backgroundColor = new Color(1f / 255f, 21f / 255f, 26f / 255f, 255f / 255f);
                    break;

            }

            // Loads at most ten textures: stage0 to stage9 from the bundle enum value offset by
            // mapType. For map type 3 it reads bundle Texture_Stage0 + 3 with path
            // "Stage3/stage0", and so on. The first missing index stops the loop, so textures
            // after a gap are never loaded.
            for (int i = 0; i < 10; i++)
            {
                Texture2D texture2d = ResourcesManager.LoadAsset<Texture2D>(AssetManager.AssetBundleType.Texture_Stage0 + mapType, string.Format("Stage{0}/stage{1}", mapType, i));
                if (texture2d == null)
                {
                    break;
                }

                // A pivot of Vector2.zero puts the sprite origin at its bottom-left corner, so
                // each strip's localPosition marks its left edge.
                Sprite newSprite = Sprite.Create(texture2d, new Rect(0f, 0f, texture2d.width, texture2d.height), Vector2.zero);
                // Waits a frame after each texture to spread the loading cost across frames.
                yield return 0;
                mapSprites.Add(newSprite);
            }

            // Running left edge of the next strip, so the strips touch with no gap. Three strips
            // 20 units wide each land at 0, 20 and 40, and xPos ends at 60. That total width sizes
            // everything placed afterwards.
            float xPos = 0f;
            for (int i = 0; i < mapSprites.Count; i++)
            {
                GameObject stageSprite = new GameObject(string.Format("stage_{0}", i));
                SpriteRenderer newSpriteRenderer = stageSprite.AddComponent<SpriteRenderer>();
                stageSprite.transform.parent = m_backGround;
                stageSprite.transform.localPosition = new Vector3(xPos, 0f, 0f);
                stageSprite.transform.localScale = Vector3.one;
                newSpriteRenderer.sprite = mapSprites[i];

                // bounds is in world space, so the Background's scale is included in the width.
                xPos += newSpriteRenderer.bounds.size.x;
                yield return 0;
            }

            // The plane primitive is 10 by 10 units. The rotation stands it upright, an x scale of
            // xPos/10 makes it xPos wide, and centring at xPos/2 spans the strips. A z scale of
            // 0.542 gives a height of 5.42 units, and the y offset 2.71 sets its bottom edge at
            // the Sky container's origin.
            var skyObject = GameObject.CreatePrimitive(PrimitiveType.Plane).gameObject;
            skyObject.transform.parent = m_sky;
            skyObject.transform.localPosition = new Vector3(xPos / 2f, 2.71f, 0f);
            skyObject.transform.localRotation = Quaternion.Euler(new Vector3(90f, 180, 0));
            skyObject.transform.localScale = new Vector3(xPos / 10f, 0.542f, 1f);
            // The sky look comes only from the material chosen by skyType.
            skyObject.GetComponent<Renderer>().material = ResourcesManager.LoadAsset<Material>(AssetManager.AssetBundleType.Texture_Stage, string.Format("Stage/stage_sky_{0}", skyType));

            // The near prefab is centred halfway between the stage's start and end x in world
            // space, keeping its own z depth. For a start of 0 and an end of 100 it lands at x 50.
            // A missing prefab is skipped silently.
            if (nearMapType != -1)
            {
                GameObject nearMapPrefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab_Stage, string.Format("Stage/nearMap_{0}", nearMapType));

                if (nearMapPrefab != null)
                {
                    GameObject nearMapObj = (GameObject)Instantiate(nearMapPrefab);
                    nearMapObj.transform.parent = nearObj;
                    nearMapObj.transform.position = new Vector3((stageData.endXPos - stageData.startXPos) / 2f + stageData.startXPos, 0f, nearMapObj.transform.position.z);
                }
            }

            // Same placement rule as the near prefab, parented under farObj instead.
            if (farMapType != -1)
            {
                GameObject farMapPrefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab_Stage, string.Format("Stage/farMap_{0}", farMapType));

                if (farMapPrefab != null)
                {
                    GameObject farMapObj = (GameObject)Instantiate(farMapPrefab);
                    farMapObj.transform.parent = farObj;
                    farMapObj.transform.position = new Vector3((stageData.endXPos - stageData.startXPos) / 2f + stageData.startXPos, 0f, farMapObj.transform.position.z);
                }

            }

            // The sun is centred over the strip width, 3.6 units up inside the Sky container and 1
            // unit nearer the camera than the plane.
            if (sunType != -1)
            {
                SunObject sunObject = SunObject.CreateSunObject(sunType);
                sunObject.transform.parent = m_sky;
                sunObject.transform.localPosition = new Vector3(xPos / 2f, 3.6f, -1f);
                sunObject.transform.localScale = Vector3.one;
            }

            // The map object is centred over the strips in the Background container.
            if (mapObjType != -1)
            {
                GameObject mapObjPrefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab_Stage, string.Format("Stage/mapObj_{0}", mapObjType));

                if (mapObjPrefab != null)
                {
                    GameObject mapObj = (GameObject)Instantiate(mapObjPrefab);
                    mapObj.transform.parent = m_backGround;
                    mapObj.transform.localPosition = new Vector3(xPos / 2f, 0.0f, -1f);
                }
            }
            // Clouds and submarines are exclusive: submarines appear only when cloudType is -1.
            // The cloud count is floor(xPos * 1.5 / 5), so a width of 60 gives 18 clouds.
            if (cloudType != -1)
            {
                CloudObject[] cloutObject = new CloudObject[Mathf.FloorToInt(xPos * 1.5f / 5f)];
                for (int i = 0; i < cloutObject.Length; i++)
                {
                    cloutObject[i] = CloudObject.CreateCloudObject(cloudType);
                    cloutObject[i].transform.parent = m_sky;
                    // Clouds are spaced 5 units apart with up to about one unit of random jitter,
                    // starting near local x -xPos/2. Heights cycle through three rows at 3, 4.3
                    // and 5.6, each lowered by up to 0.5.
                    cloutObject[i].transform.localPosition = new Vector3(i * 5 + Util.Rand(-10, 10) / 10f - xPos / 2f, ((1.3f * ((i % 3)))) + 3f + (Util.Rand(-5, 0) / 10f), -2f);
                    cloutObject[i].transform.localScale = Vector3.one;
                }

                // Movement starts only once every cloud has been placed. Each cloud receives the
                // total width and its own random value from Util.Rand(1, 6) / 10.
                for (int i = 0; i < cloutObject.Length; i++)
                {
                    cloutObject[i].StartMove(xPos, Util.Rand(1, 6) / 10f);
                }
            }
            else if (submarinType != -1)
            {
                // The submarine count is floor(xPos * 2 / 10), so a width of 60 gives 12
                // submarines, spaced 10 units apart.
                SubmarinObject[] submarinObject = new SubmarinObject[Mathf.FloorToInt(xPos * 2f / 10f)];
                for (int i = 0; i < submarinObject.Length; i++)
                {
                    submarinObject[i] = SubmarinObject.CreateSubmarinObject();
                    submarinObject[i].transform.parent = m_sky;
                    // Rows cycle through heights 3, 4.4 and 5.8 with the same kind of random
                    // offsets as the clouds.
                    submarinObject[i].transform.localPosition = new Vector3(i * 10 + Util.Rand(-10, 10) / 10f - xPos / 2f, ((1.4f * ((i % 3)))) + 3f + (Util.Rand(-5, 2) / 10f), -2f);
                    submarinObject[i].transform.localScale = Vector3.one;
                }

                for (int i = 0; i < submarinObject.Length; i++)
                {
                    // The value passed here is negated, while clouds receive a positive one.
                    submarinObject[i].StartMove(xPos, -Util.Rand(3, 6) / 10f);
                }
            }
        }

        // Ends the coroutine. On a repeated call this is the only step that runs.
        yield break;
    }
}
