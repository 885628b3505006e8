/*
 * Spawns the stage's sun prefab and replaces its sprite with a sun or moon texture, pivoted at the
 * centre; returns null if the prefab fails to load.
 */
using UnityEngine;

public class SunObject : MonoBehaviour
{
    public SpriteRenderer sunSprite;
    
    public static SunObject CreateSunObject(int sunType)
    {
        GameObject prefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab_Stage, "Stage/sun");
        SunObject sunObj = null;

        if (prefab)
        {
            GameObject spawn = (GameObject)GameObject.Instantiate(prefab);
            sunObj = spawn.GetComponent<SunObject>();

            // sunType 0 loads "Stage/stage_sun", and any other value loads "Stage/stage_moon".
            Texture2D sun_tex = ResourcesManager.LoadAsset<Texture2D>(AssetManager.AssetBundleType.Texture_Stage, string.Format("Stage/stage_{0}", sunType == 0 ? "sun" : "moon"));

            sunObj.sunSprite.sprite = Sprite.Create(sun_tex, new Rect(0, 0, sun_tex.width, sun_tex.height), new Vector2(0.5f, 0.5f));
        }

        return sunObj;
    }
}
