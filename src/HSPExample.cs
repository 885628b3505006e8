using System;
using System.Text;
using UnityEngine;

public class HSPExample : MonoBehaviour
{
    public enum ExampleType
    {
        Kakao,
        Onebuild,
        OnebuildforCN
    };

    private bool isInit = false;
    private bool isPackageSelected = false;
    [NonSerialized]
    public ExampleType exampleType;

    Vector2 scrollPosition = Vector2.zero;
    StringBuilder textString = new StringBuilder();

    // Use this for initialization
    void Start()
    {
        if (!isInit)
        {
            isInit = HSPCore.CreateInstance();
            SetMainViewString();
        }

        HSPGUI.ApplyResolution();
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
    }

    void OnGUI()
    {
        HSPGUI.PresetGUI();
        GUILayout.Space (5);
        GUILayout.Box ("HSP Unity SDK " + HSPUtil.HSPUnitySdkVersion + " Ver.");

        if (!isPackageSelected) {
            GUILayout.Space (25);
            GUILayout.BeginVertical ("Select an example", "Box");
            GUILayout.Space (40);

            if (GUILayout.Button ("HSP example for Kakao", GUILayout.Width (Screen.width), GUILayout.MinHeight (80), GUILayout.Height (Screen.height * 0.1f))) {
                exampleType = ExampleType.Kakao;
                isPackageSelected = true;
            }

            if (GUILayout.Button ("HSP example for Onebuild", GUILayout.Width (Screen.width), GUILayout.MinHeight (80), GUILayout.Height (Screen.height * 0.1f))) {
                exampleType = ExampleType.Onebuild;
                isPackageSelected = true;
            }

            if (GUILayout.Button ("HSP example for Onebuild(China)", GUILayout.Width (Screen.width), GUILayout.MinHeight (80), GUILayout.Height (Screen.height * 0.1f))) {
                exampleType = ExampleType.OnebuildforCN;
                isPackageSelected = true;
            }

            GUILayout.EndVertical ();

            return;
        }

        GUILayout.BeginHorizontal();

        GUILayout.BeginVertical();
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                scrollPosition.y += Input.GetTouch(0).deltaPosition.y;
            }
        }
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.MinWidth(HSPGUI.MenuWidth));
        if (HSPGUI.Button("Core"))
        {
            LoadExample<HSPCoreExample>();
        }

        if (HSPGUI.Button("Profile")) {
            LoadExample<ProfileExample> ();
        }

        if (HSPGUI.Button("Ranking")) {
            LoadExample<RankingExample> ();
        }

        if (HSPGUI.Button("Purchase")) {
            LoadExample<PurchaseExample> ();
        }

        if (HSPGUI.Button ("Util")) {
            LoadExample<UtilExample> ();
        }

        if (HSPGUI.Button ("Ui")) {
            LoadExample<HSPUiExample> ();
        }

        if (HSPGUI.Button ("Social")) {
            LoadExample<SocialExample> ();
        }

        GUILayout.EndScrollView ();
        GUILayout.EndVertical ();

        GUILayout.BeginVertical();
        Rect textRect = GUILayoutUtility.GetRect(Screen.width / 2, Screen.height);
        GUI.TextArea(textRect, textString.ToString());
        GUILayout.EndVertical();

        GUILayout.EndHorizontal();

        HSPGUI.RestoreGUI();
    }

    private void LoadExample<T>(bool isAddComponent = false) where T : MonoBehaviour
    {
        MonoBehaviour current = GetComponent<T>();
        if (current == null && isAddComponent)
        {
            current = gameObject.AddComponent<T>();
        }

        current.enabled = true;
        this.enabled = false;
    }

    public void SetMainViewString()
    {
        textString = new StringBuilder(HSPExampleUtil.GetDisplayConfiguration());

        if (HSPCore.GetInstance() != null)
        {
            textString.Append("\n");
            textString.Append(">>>> SDK Info\n");
            textString.Append(string.Format("[HSP Unity SDK version] : {0}\n", HSPUtil.HSPUnitySdkVersion));
            textString.Append(string.Format("[HSP Native SDK version] : {0}\n", HSPUtil.HSPNativeSdkVersion));
            textString.Append(string.Format("[Game No] : {0}\n", HSPCore.GetInstance().GetGameNo()));
            textString.Append(string.Format("[Game ID] : {0}\n", HSPCore.GetInstance().GetGameID()));
            textString.Append(string.Format("[Game version] : {0}\n", HSPCore.GetInstance().GetGameVersion()));
        }
    }

}
