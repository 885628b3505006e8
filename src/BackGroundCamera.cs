/*
 * Creates on demand, from a prefab loaded through ResourcesManager, a persistent background camera
 * that holds a UIRoot and a black cover object. The first read of Instance calls CreateObject,
 * which instantiates the prefab, keeps its component and hides the cover. ShowBackGround
 * deactivates blackObj and HideBackGround activates it.
 */
using UnityEngine;

public class BackGroundCamera : MonoBehaviour
{
    private static BackGroundCamera s_instance = null;
    public static BackGroundCamera Instance
    {
        get 
        {
            if( s_instance == null)
            {
                CreateObject();
            }
            return  s_instance;
        }

    }

    public static void CreateObject()
    {
        if (s_instance == null)
        {
            GameObject _obj = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.None, "UI/BackGroundCamera");
            GameObject _backCameraObj = GameObject.Instantiate(_obj) as GameObject;
            s_instance = _backCameraObj.GetComponent<BackGroundCamera>();
            BackGroundCamera.Instance.blackObj.SetActive(false);
        }
    }

    public  float ManualHeight;
    public  float ManualWidth;

    public UIRoot uiRoot;

    public GameObject blackObj;

    /// <summary>
    /// Compares the screen aspect with ManualWidth/ManualHeight and works out a bar fraction
    /// rounded to three decimals. For example, a 1280x720 target on a 1024x768 screen gives
    /// scaleheight 0.75 and scalewidth (1 - 0.75) / 2 = 0.125.
    /// </summary>
    void Awake()
     {
        float targetaspect = ManualWidth / ManualHeight;
        float windowaspect = (float)Screen.width / (float)Screen.height;
        float scaleheight = 0;
        float scalewidth = 0;
        float resizeW = 1;
        float resizeH = 1;
        if (windowaspect < targetaspect) // 가로가 작을 때
        {
            scaleheight = (Screen.width * (ManualHeight / ManualWidth)) / Screen.height;
            scaleheight = Mathf.RoundToInt(scaleheight * 1000) / 1000.0f;

            scalewidth = (1 - scaleheight) / 2.0f;
            resizeH = scaleheight;
            resizeW = 1;
        }
        else // 세로가 작을때
        {
            scalewidth = (Screen.height * (ManualWidth / ManualHeight)) / Screen.width;
            scalewidth = Mathf.RoundToInt(scalewidth * 1000) / 1000.0f;

            scaleheight = (1 - scalewidth) / 2.0f;
            resizeW = scalewidth;
            resizeH = 1;
        }

        DontDestroyOnLoad(gameObject);
     }


    public static void ShowBackGround()
    {
        Instance.blackObj.SetActive(false);

    }

    public static void HideBackGround()
    {
        Instance.blackObj.SetActive(true);

    }
}
