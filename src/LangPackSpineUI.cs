/*
 * Keeps a Spine skeleton's skin in step with the current language, choosing the skin by the value
 * of LangPack.langType and applying it when the object starts and when it is enabled again.
 */
using UnityEngine;
using Spine.Unity;

public class LangPackSpineUI : MonoBehaviour
{
    private bool mStarted;

    private string[] skinNames = new string[]{
        "jpn",
        "eng"
    };


    /// <summary>
    /// langType 0 gives "jpn" and 1 gives "eng". Any index outside the array, or a null entry,
    /// falls back to "default".
    /// </summary>
    public string GetSkinName()
    {
        if (skinNames != null && skinNames.Length > (int)LangPack.langType && skinNames[(int)LangPack.langType] != null)
        {
            return skinNames[(int)LangPack.langType];
        }
        return "default";
    }
    public string value
    {
        set
        {
            // Empty names are ignored, and nothing happens if the object has no SkeletonAnimation.
            if (!string.IsNullOrEmpty(value))
            {
                SkeletonAnimation skeletonAnimation = base.GetComponent<SkeletonAnimation>();

                if (skeletonAnimation != null)
                {
                    skeletonAnimation.skeleton.SetSkin(value);
                }
            }
        }
    }

    void OnEnable()
    {
        // On the first activation OnEnable runs before Start, so the first skin is applied from
        // Start. Later re-enables apply the current language again.
        if (mStarted)
        {
            this.OnChangeLang();
        }

    }
    void Start()
    {
        mStarted = true;
        this.OnChangeLang();
    }
    public void OnChangeLang()
    {
        this.value = GetSkinName();
    }

}
