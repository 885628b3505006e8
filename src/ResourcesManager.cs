/*
 * Loads atlases, unit prefabs and other assets and keeps loaded assets in a static cache grouped
 * by asset bundle type. Asset loads check that cache first, then AssetManager bundles, then
 * Resources, and store any non-null result under its slash-normalized path. LoadAtlas instead
 * reads straight from Resources with a language-specific name, and LoadAtlasTexture pairs a
 * texture loaded through Util with that atlas. CreateUnit and CreateWeapon build prefab paths from
 * the unit's model and go through LoadUnitAsset, which always caches under Prefab_Unit.
 * CleanCached and CleanCachedOverNumberOf empty cache groups and unload the unit bundle when
 * Prefab_Unit is among them.
 */
using UnityEngine;
using System.Collections.Generic;
using TWNode;
using TWTable;
using Spine.Unity;
using System.Text;

public class ResourcesManager
{
    private static Dictionary<string, int> ze;

    /// <summary>
    /// Outer key is the bundle type, inner key the path with backslashes turned into slashes;
    /// values are held as object and cast back to the requested type on each read.
    /// </summary>
    static Dictionary<AssetManager.AssetBundleType, Dictionary<string, object>> m_cachedAsset = new Dictionary<AssetManager.AssetBundleType, Dictionary<string, object>>();

    /// <summary>
    /// Reads from Resources under Atlas/{type}/{name} without using m_cachedAsset; a missing atlas
    /// yields null.
    /// </summary>
    public static UIAtlas LoadAtlas(string atlasType, string atlasName)
    {
        // A LobbyText type is loaded from the LobbyAtlas folder, while the switch below maps both
        // LobbyAtlas and LobbyText names to lobby_text_ plus the lowercased LangPack.langType
        // name; any other name is used unchanged.
        if (atlasType == "LobbyText")
        {
            atlasType = "LobbyAtlas";
        }

        switch (atlasName)
        {
            case "LobbyAtlas":
            case "LobbyText":
                atlasName = string.Format("lobby_text_{0}", LangPack.langType.ToString().ToLower());
                break;
            case "IngameAtlas":
                atlasName = string.Format("ingame_text_{0}", LangPack.langType.ToString().ToLower());
                break;
            case "PublicAtlas":
                atlasName = string.Format("public_text_{0}", LangPack.langType.ToString().ToLower());
                break;
        }

        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("Atlas/{0}/{1}", atlasType, atlasName);
        return (UIAtlas)Resources.Load(sb.ToString(), typeof(UIAtlas));

    }

    /// <summary>
    /// The texture path uses the names exactly as passed, while LoadAtlas may swap the name for its
    /// language-specific form before loading the atlas.
    /// </summary>
    public static void LoadAtlasTexture(string atlasType, string atlasName)
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("Atlas/{0}/{1}", atlasType, atlasName);
        // The same path string is given for both arguments.
        var mat = Util.LoadTexture(sb.ToString(), sb.ToString());

        UIAtlas atlas = LoadAtlas(atlasType, atlasName);
        // When no atlas is found the loaded material is not assigned anywhere.
        if (atlas != null)
        {
            atlas.spriteMaterial = mat;
        }
    }

    /// <summary>
    /// Builds the same Atlas/{type}/{name} path as LoadAtlasTexture so the matching texture is
    /// released.
    /// </summary>
    public static void UnloadAtlasTexture(string atlasType, string atlasName)
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("Atlas/{0}/{1}", atlasType, atlasName);
        Util.UnloadTexture(sb.ToString(), sb.ToString());
    }


    /// <summary>
    /// Returns the live dictionary, so changes made by callers act on the cache directly.
    /// </summary>
    public static Dictionary<AssetManager.AssetBundleType, Dictionary<string, object>> cachedAsset
    {
        get { return m_cachedAsset; }
    }

    /// <summary>
    /// For a model "knight" the prefab path is Unit/knight/knight, or Unit/knight/knight_gray when
    /// isGrayScale is set; returns null if no prefab loads.
    /// </summary>
    public static SkeletonAnimation CreateUnit(Unit unitData, int sortOrder, Transform parent = null, bool isGrayScale = false)
    {
        GameObject prefab = null;

        if (isGrayScale)
        {
            prefab = LoadUnitAsset<GameObject>(unitData.model, string.Format("Unit/{0}/{1}_gray", unitData.model, unitData.model));
        }
        else
        {
            prefab = LoadUnitAsset<GameObject>(unitData.model, string.Format("Unit/{0}/{1}", unitData.model, unitData.model));
        }

        if (!prefab)
            return null;

        GameObject instance = Object.Instantiate<GameObject>(prefab);
        // Setting parent this way keeps the world position, so local position and scale are reset
        // afterwards to sit at the parent's origin at unit scale; with a null parent that is the
        // world origin.
        instance.transform.parent = parent;
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;

        MeshRenderer render = instance.GetComponent<MeshRenderer>();
        if (render != null)
        {
            render.sortingOrder = sortOrder;
        }

        // The prefab must carry a SkeletonAnimation; the skin is set before Initialize(true) so
        // the rebuilt skeleton starts with it.
        SkeletonAnimation skelAni = instance.GetComponent<SkeletonAnimation>();
        skelAni.initialSkinName = unitData.skin;
        skelAni.Initialize(true);

        return skelAni;
    }

    /// <summary>
    /// Same steps as the Unit overload, reading model and skin from UnitData; changes to one
    /// overload need repeating in the other.
    /// </summary>
    public static SkeletonAnimation CreateUnit(UnitData unitData, int sortOrder, Transform parent = null, bool isGrayScale = false)
    {
        GameObject prefab = null;

        if (isGrayScale)
        {
            prefab = LoadUnitAsset<GameObject>(unitData.model, string.Format("Unit/{0}/{1}_gray", unitData.model, unitData.model));
        }
        else
        {
            prefab = LoadUnitAsset<GameObject>(unitData.model, string.Format("Unit/{0}/{1}", unitData.model, unitData.model));
        }

        if (!prefab)
            return null;

        GameObject instance = Object.Instantiate<GameObject>(prefab);
        instance.transform.parent = parent;
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;

        MeshRenderer render = instance.GetComponent<MeshRenderer>();
        if (render != null)
        {
            render.sortingOrder = sortOrder;
        }

        SkeletonAnimation skelAni = instance.GetComponent<SkeletonAnimation>();
        skelAni.initialSkinName = unitData.skin;
        skelAni.Initialize(true);

        return skelAni;
    }

    /// <summary>
    /// For model "knight" and weaponName "sword" this loads Unit/knight/knight_sword; the instance
    /// is returned without a parent, position or sorting order.
    /// </summary>
    public static GameObject CreateWeapon(Unit unit, string weaponName)
    {
        GameObject prefab = LoadUnitAsset<GameObject>(unit.model, string.Format("Unit/{0}/{1}_{2}", unit.model, unit.model, weaponName));
        if (!prefab)
            return null;

        GameObject instance = Object.Instantiate<GameObject>(prefab);
        return instance;
    }

    /// <summary>
    /// Always uses the Prefab_Unit cache group; the cache key and the Resources path are
    /// normalized, but AssetManager.GetUnitAsset receives the path as given.
    /// </summary>
    public static T LoadUnitAsset<T>(string unitName, string path)
    {
        AssetManager.AssetBundleType assetType = AssetManager.AssetBundleType.Prefab_Unit;
        string fullPath = path.Replace('\\', '/');
        object asset = null;
        if (m_cachedAsset.ContainsKey(assetType) && m_cachedAsset[assetType] != null && m_cachedAsset[assetType].ContainsKey(fullPath) && m_cachedAsset[assetType][fullPath] != null)
        {
            asset = m_cachedAsset[assetType][fullPath];
        }
        else
        {
            // A bundle hit is stored in the cache; null results from both sources are never
            // cached, so a missing asset is looked up again on every call.
            if (assetType != AssetManager.AssetBundleType.None && (asset = AssetManager.GetUnitAsset<T>(unitName, path)) != null)
            {
                if (!m_cachedAsset.ContainsKey(assetType))
                {
                    m_cachedAsset.Add(assetType, new Dictionary<string, object>());
                }
                if (!m_cachedAsset[assetType].ContainsKey(fullPath))
                {
                    m_cachedAsset[assetType].Add(fullPath, asset);
                }
                else
                {
                    // A key that exists here held null, since the hit test above requires a
                    // non-null value, so it is overwritten.
                    m_cachedAsset[assetType][fullPath] = asset;
                }
            }
            else
            {
                // Fallback when the bundle lookup returns null.
                asset = Resources.Load(fullPath, typeof(T));
                if (asset != null)
                {
                    if (!m_cachedAsset.ContainsKey(assetType))
                    {
                        m_cachedAsset.Add(assetType, new Dictionary<string, object>());
                    }
                    if (!m_cachedAsset[assetType].ContainsKey(fullPath))
                    {
                        m_cachedAsset[assetType].Add(fullPath, asset);
                    }
                    else
                    {
                        m_cachedAsset[assetType][fullPath] = asset;
                    }
                }
            }
        }
        return (T)asset;
    }

    /// <summary>
    /// Same cache, bundle and Resources sequence as LoadUnitAsset but for any bundle type; with
    /// None the bundle step is skipped and the Resources result is still cached under None.
    /// </summary>
    public static T LoadAsset<T>(AssetManager.AssetBundleType assetType, string path)
    {
        string fullPath = path.Replace('\\', '/');
        object asset = null;
        if (m_cachedAsset.ContainsKey(assetType) && m_cachedAsset[assetType] != null && m_cachedAsset[assetType].ContainsKey(fullPath) && m_cachedAsset[assetType][fullPath] != null)
        {
            asset = m_cachedAsset[assetType][fullPath];
        }
        else
        {
            if (assetType != AssetManager.AssetBundleType.None && (asset = AssetManager.GetAsset<T>(assetType, path)) != null)
            {
                if (!m_cachedAsset.ContainsKey(assetType))
                {
                    m_cachedAsset.Add(assetType, new Dictionary<string, object>());
                }
                if (!m_cachedAsset[assetType].ContainsKey(fullPath))
                {
                    m_cachedAsset[assetType].Add(fullPath, asset);
                }
                else
                {
                    m_cachedAsset[assetType][fullPath] = asset;
                }
            }
            else
            {
                asset = Resources.Load(fullPath, typeof(T));
                if (asset != null)
                {
                    if (!m_cachedAsset.ContainsKey(assetType))
                    {
                        m_cachedAsset.Add(assetType, new Dictionary<string, object>());
                    }
                    if (!m_cachedAsset[assetType].ContainsKey(fullPath))
                    {
                        m_cachedAsset[assetType].Add(fullPath, asset);
                    }
                    else
                    {
                        m_cachedAsset[assetType][fullPath] = asset;
                    }
                }
            }
        }
        return (T)asset;
    }

    /// <summary>
    /// Clears one group once it holds at least number entries, e.g. number 50 clears at the 50th
    /// entry and returns true; a missing group returns false. Unlike CleanCached it does not call
    /// Resources.UnloadUnusedAssets.
    /// </summary>
    public static bool CleanCachedOverNumberOf(AssetManager.AssetBundleType assetType, int number)
    {
        if (m_cachedAsset.ContainsKey(assetType) && m_cachedAsset[assetType].Count >= number)
        {
            if (assetType == AssetManager.AssetBundleType.Prefab_Unit)
            {
                // Unloads the unit bundle with false so objects already loaded from it stay
                // usable.
                AssetManager.UnloadAssetBundle(assetType, false);
            }

            m_cachedAsset[assetType].Clear();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Ranges are half-open in enum order: Particle clears every type from Particle up to but not
    /// Prefab, Texture_Stage0 up to but not Texture_Stage400, None every type before OutOfIndex;
    /// any other type clears only itself.
    /// </summary>
    public static void CleanCached(AssetManager.AssetBundleType assetType)
    {
        AssetManager.AssetBundleType startType = AssetManager.AssetBundleType.None;
        AssetManager.AssetBundleType endType = AssetManager.AssetBundleType.None;
        switch (assetType)
        {
            case AssetManager.AssetBundleType.Particle:
                startType = AssetManager.AssetBundleType.Particle;
                endType = AssetManager.AssetBundleType.Prefab;
                break;
            case AssetManager.AssetBundleType.Prefab:
                startType = AssetManager.AssetBundleType.Prefab;
                endType = AssetManager.AssetBundleType.Texture;
                break;
            case AssetManager.AssetBundleType.Texture:
                startType = AssetManager.AssetBundleType.Texture;
                endType = AssetManager.AssetBundleType.OutOfIndex;
                break;
            case AssetManager.AssetBundleType.None:
                startType = AssetManager.AssetBundleType.None;
                endType = AssetManager.AssetBundleType.OutOfIndex;
                break;
            case AssetManager.AssetBundleType.Texture_Stage0:
                startType = AssetManager.AssetBundleType.Texture_Stage0;
                endType = AssetManager.AssetBundleType.Texture_Stage400;
                break;
            default:
                startType = assetType;
                endType = assetType;
                break;
        }

        if (startType == endType)
        {
            if (m_cachedAsset.ContainsKey(assetType))
            {
                m_cachedAsset[assetType].Clear();
            }
            if (assetType == AssetManager.AssetBundleType.Prefab_Unit)
            {
                AssetManager.UnloadAssetBundle(assetType, false);
            }
        }
        else
        {
            // Stepping the enum with ++ relies on the declaration order of AssetBundleType; types
            // inside the range that have no cache group are skipped.
            for (var type = startType; type < endType; type++)
            {
                if (m_cachedAsset.ContainsKey(type))
                {
                    m_cachedAsset[type].Clear();
                }
                if (type == AssetManager.AssetBundleType.Prefab_Unit)
                {
                    AssetManager.UnloadAssetBundle(type, false);
                }

            }
        }


        // After the cache drops its references, Unity can free the unreferenced assets; a forced
        // garbage collection follows, which makes this call expensive.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
