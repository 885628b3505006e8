using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using HSPOAuthProviderType = HSPCore.HSPOAuthProviderType;
using HSPMappingType = HSPCore.HSPMappingType;
using HSPLoginCB = HSPCore.HSPLoginCB;
using HSPLogoutCB = HSPCore.HSPLogoutCB;
using HSPReMappingAndMemberNoCB = HSPCore.HSPReMappingAndMemberNoCB;
using HSPLoadServicePropertiesCB = HSPServiceProperties.HSPLoadServicePropertiesCB;

public class HSPCoreExample : MonoBehaviour, HSPLoginCB, HSPLogoutCB, HSPReMappingAndMemberNoCB, HSPLoadServicePropertiesCB
{
    string[] providerTypes = {
        HSPOAuthProviderType.GOOGLE.ToString(),
        HSPOAuthProviderType.FACEBOOK.ToString(),
        HSPOAuthProviderType.KAKAO2.ToString(),
        HSPOAuthProviderType.PAYCO.ToString(),
        HSPOAuthProviderType.NAVER.ToString(),
        HSPOAuthProviderType.WEIXIN.ToString(),
        HSPOAuthProviderType.COMICOJP.ToString(),
        HSPOAuthProviderType.TWITTER.ToString(),
        HSPOAuthProviderType.GUEST.ToString(),
    };

    string[] cnProviderTypes = {
        HSPOAuthProviderType.BAIDU.ToString(),
        HSPOAuthProviderType._360.ToString(),
        HSPOAuthProviderType.XIAOMI.ToString(),
        HSPOAuthProviderType.UC.ToString(),
        HSPOAuthProviderType.BILIBILI.ToString(),
        HSPOAuthProviderType.FLYME.ToString(),
        HSPOAuthProviderType._37.ToString(),
        HSPOAuthProviderType.HUAWEI.ToString(),
        HSPOAuthProviderType.OPPO.ToString(),
        HSPOAuthProviderType.WANDOU.ToString(),
        HSPOAuthProviderType.ANZHI.ToString(),
        HSPOAuthProviderType.OTAKU.ToString(),
        HSPOAuthProviderType.OTAKUCHANNEL.ToString(),
        HSPOAuthProviderType.WEIXIN.ToString(),
    };

    string[] mappingTypes = {
        HSPMappingType.GOOGLE.ToString(),
        HSPMappingType.FACEBOOK.ToString(),
        HSPMappingType.KAKAO2.ToString(),
        HSPMappingType.PAYCO.ToString(),
        HSPMappingType.NAVER.ToString(),
        HSPMappingType.COMICOJP.ToString(),
        HSPMappingType.WEIXIN.ToString(),
        HSPMappingType.TWITTER.ToString(),
    };

    int providerIndex = 0;
    int mappingIndex = 0;

    Vector2 scrollPosition = Vector2.zero;
    StringBuilder textString = new StringBuilder();

    // Text variables for processing AuthCode with Google.
    private string GoogleAuthCode = string.Empty;
    private string overwriteForAuthCode = "N";

    // Text variables for processing AccessToken with Facebook.
    private string FBToken = string.Empty;
    private string overwriteForAccessToken = "N";

    // Overwrite selection
    private string overwrite = "N";
    // Transfer key
    private string transferKey = string.Empty;

    // Use this for initialization
    void Awake()
    {
        this.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GetComponent<HSPExample>().enabled = true;
            enabled = false;
        }
    }

    void OnApplicationPause(bool isPaused)
    {
        if (HSPCore.GetInstance() != null)
        {
            if (!isPaused)
            {
                HSPCore.GetInstance().Resume(null);
            }
        }
    }

    void OnGUI()
    {
        HSPGUI.PresetGUI();
        GUILayout.Space(10);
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
        if (HSPGUI.Button("Back to main"))
        {
            GetComponent<HSPExample>().enabled = true;
            enabled = false;
        }
        GUILayout.Space(10);

        GUILayout.BeginVertical("Box");
        if (GetComponent<HSPExample>().exampleType == HSPExample.ExampleType.Onebuild)
        {
            GoogleAuthCodeUI();
            GUILayout.EndVertical();

            GUILayout.Space(10);

            GUILayout.BeginVertical("Box");
            FacebookAccessTokenUI();
            GUILayout.EndVertical();

            GUILayout.Space(10);

            GUILayout.BeginVertical("Box");
            providerIndex = HSPGUI.SelectionGrid(providerIndex, providerTypes, 1, GUILayout.Width(Screen.width / 2));
            if (HSPGUI.Button("Login"))
            {
                HSPOAuthProviderType providerType = ConvertToProviderType(providerIndex);
                HSPCore.GetInstance().Login(providerType, this);
            }
        }

        if (GetComponent<HSPExample>().exampleType == HSPExample.ExampleType.Kakao
            && HSPGUI.Button("Login"))
        {
            HSPCore.GetInstance().Login(true, this);
        }

        if (GetComponent<HSPExample>().exampleType == HSPExample.ExampleType.OnebuildforCN)
        {
            providerIndex = HSPGUI.SelectionGrid(providerIndex, cnProviderTypes, 1, GUILayout.Width(Screen.width / 2));
            if (HSPGUI.Button("Login"))
            {
                HSPOAuthProviderType providerType = ConvertToCnProviderType(providerIndex);
                HSPCore.GetInstance().Login(providerType, this);
            }
        }

        GUILayout.EndVertical();

        GUILayout.BeginVertical("Box");
        if (HSPGUI.Button("Logout"))
        {
            HSPCore.GetInstance().Logout(this);
        }
        GUILayout.EndVertical();

        if (GetComponent<HSPExample>().exampleType == HSPExample.ExampleType.Kakao)
        {
            GUILayout.BeginVertical("Box");

            HSPGUI.LabelAndTextField("Overwrite?(Y/N)", ref overwrite);
            if (HSPGUI.Button("Account Mapping"))
            {
                if (overwrite.ToUpper() == "Y")
                { // case : account mapping with overwrite.
                    HSPCore.GetInstance().RequestMappingToAccount(HSPCore.HSPMappingType.KAKAO, true, this);
                }
                else
                { // case : account mapping without overwrite.
                    HSPCore.GetInstance().RequestMappingToAccount(HSPCore.HSPMappingType.KAKAO, false, this);
                }
            }

            GUILayout.EndVertical();
        }

        // This is test for onebuild mapping.
        if (GetComponent<HSPExample>().exampleType == HSPExample.ExampleType.Onebuild)
        {
            GUILayout.BeginVertical("Box");
            mappingIndex = HSPGUI.SelectionGrid(mappingIndex, mappingTypes, 1, GUILayout.Width(Screen.width / 2));
            HSPGUI.LabelAndTextField("Overwrite?(Y/N)", ref overwrite);
            if (HSPGUI.Button("Account Mapping"))
            {
                HSPMappingType mappingType = ConvertToMappingType(mappingIndex);
                if (overwrite.ToUpper() == "Y")
                { // case : account mapping with overwrite.
                    HSPCore.GetInstance().RequestMappingToAccount(mappingType, true, this);
                }
                else
                { // case : account mapping without overwrite.
                    HSPCore.GetInstance().RequestMappingToAccount(mappingType, false, this);
                }
            }
            GUILayout.EndVertical();
        }

        GUILayout.BeginVertical("Box");
        if (HSPGUI.Button("Load service\n properties"))
        {
            HSPCore.GetInstance().GetServiceProperties().LoadServiceProperties(this);
        }
        GUILayout.EndVertical();

        if (GetComponent<HSPExample>().exampleType == HSPExample.ExampleType.Onebuild)
        {
            GUILayout.BeginVertical("Box");
            if (HSPGUI.Button("Load\n transfer key"))
            {
                HSPCore.GetInstance().LoadTransferKey((result, key) =>
                {
                    textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));
                    if (result.IsSuccess())
                    {
                        textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Transfer key", key));
                    }
                });
            }
            GUILayout.EndVertical();

            GUILayout.BeginVertical("Box");
            HSPGUI.LabelAndTextField("Transfer key", ref transferKey);
            if (HSPGUI.Button("Transfer account"))
            {
                HSPCore.GetInstance().TransferAccount(transferKey, (result) =>
                {
                    textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));
                });
            }
            GUILayout.EndVertical();
        }

        GUILayout.EndScrollView();
        GUILayout.EndVertical();

        GUILayout.BeginVertical();
        Rect textRect = GUILayoutUtility.GetRect(Screen.width / 2, Screen.height);
        GUI.TextArea(textRect, textString.ToString());
        GUILayout.EndVertical();

        GUILayout.EndHorizontal();

        HSPGUI.RestoreGUI();
    }

    private void HSPLogin(string loginType, Dictionary<string, string> datas)
    {
        HSPCore.Login(loginType, (result) =>
        {
            textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));
            textString.Append("$LoggedIn type : ");
            textString.Append(HSPCore.GetInstance().GetLoginType());
            textString.Append("$Member No : ");
            textString.Append(HSPCore.GetInstance().GetMemberNo());
        }, datas);
    }

    #region google Authcode & facebook AccessToken.
    private void GoogleAuthCodeUI()
    {
        HSPGUI.LabelAndTextField("GoogleAuthCode", ref GoogleAuthCode);

        if (HSPGUI.Button("Google AuthCode Login"))
        {
            Dictionary<string, string> datas = new Dictionary<string, string>();
            datas.Add("code", GoogleAuthCode);
            HSPLogin("google", datas);
        }

        HSPGUI.LabelAndTextField("Overwrite?(Y/N)", ref overwriteForAuthCode);
        if (HSPGUI.Button("Google AuthCode Mapping"))
        {
            Dictionary<string, string> datas = new Dictionary<string, string>();
            datas.Add("code", GoogleAuthCode);

            if (overwriteForAuthCode.ToUpper() == "Y")
            {
                HSPCore.GetInstance().RequestMappingToAccount("google", true, datas, this);
            } else
            {
                HSPCore.GetInstance().RequestMappingToAccount("google", false, datas, this);
            }
        }
    }

    private void FacebookAccessTokenUI()
    {
        HSPGUI.LabelAndTextField("FBToken", ref FBToken);

        if (HSPGUI.Button("AccessToken Login"))
        {
            string loginType = "facebook";
            Dictionary<string, string> datas = new Dictionary<string, string>();
            datas.Add("accessToken", FBToken);
            HSPLogin(loginType, datas);
        }

        HSPGUI.LabelAndTextField("Overwrite?(Y/N)", ref overwriteForAccessToken);
        if (HSPGUI.Button("AccessToken Mapping"))
        {
            string loginType = "facebook";
            Dictionary<string, string> datas = new Dictionary<string, string>();
            datas.Add("accessToken", FBToken);

            if (overwriteForAccessToken.ToUpper() == "Y")
            {
                HSPCore.GetInstance().RequestMappingToAccount(loginType, true, datas, this);
            } else
            {
                HSPCore.GetInstance().RequestMappingToAccount(loginType, false, datas, this);
            }
        }
    }
    #endregion

    private HSPOAuthProviderType ConvertToProviderType(int index)
    {
        HSPOAuthProviderType providerType = HSPOAuthProviderType.GUEST;

        switch (index)
        {
            case 0:
                providerType = HSPOAuthProviderType.GOOGLE;
                break;
            case 1:
                providerType = HSPOAuthProviderType.FACEBOOK;
                break;
            case 2:
                providerType = HSPOAuthProviderType.KAKAO2;
                break;
            case 3:
                providerType = HSPOAuthProviderType.PAYCO;
                break;
            case 4:
                providerType = HSPOAuthProviderType.NAVER;
                break;
            case 5:
                providerType = HSPOAuthProviderType.WEIXIN;
                break;
            case 6:
                providerType = HSPOAuthProviderType.TWITTER;
                break;
            case 7:
                providerType = HSPOAuthProviderType.COMICOJP;
                break;
            default:
                break;
        }

        return providerType;
    }

    private HSPOAuthProviderType ConvertToCnProviderType(int index)
    {
        HSPOAuthProviderType providerType = HSPOAuthProviderType.GUEST;

        switch (index)
        {
            case 0:
                providerType = HSPOAuthProviderType.BAIDU;
                break;
            case 1:
                providerType = HSPOAuthProviderType._360;
                break;
            case 2:
                providerType = HSPOAuthProviderType.XIAOMI;
                break;
            case 3:
                providerType = HSPOAuthProviderType.UC;
                break;
            case 4:
                providerType = HSPOAuthProviderType.BILIBILI;
                break;
            case 5:
                providerType = HSPOAuthProviderType.FLYME;
                break;
            case 6:
                providerType = HSPOAuthProviderType._37;
                break;
            case 7:
                providerType = HSPOAuthProviderType.HUAWEI;
                break;
            case 8:
                providerType = HSPOAuthProviderType.OPPO;
                break;
            case 9:
                providerType = HSPOAuthProviderType.WANDOU;
                break;
            case 10:
                providerType = HSPOAuthProviderType.ANZHI;
                break;
            case 11:
                providerType = HSPOAuthProviderType.OTAKU;
                break;
            case 12:
                providerType = HSPOAuthProviderType.OTAKUCHANNEL;
                break;
            case 13:
                providerType = HSPOAuthProviderType.WEIXIN;
                break;
            default:
                break;
        }

        return providerType;
    }

    private HSPMappingType ConvertToMappingType(int index)
    {
        HSPMappingType mappingType = HSPMappingType.FACEBOOK;

        switch (index)
        {
            case 0:
                mappingType = HSPMappingType.GOOGLE;
                break;
            case 1:
                mappingType = HSPMappingType.FACEBOOK;
                break;
            case 2:
                mappingType = HSPMappingType.KAKAO2;
                break;
            case 3:
                mappingType = HSPMappingType.PAYCO;
                break;
            case 4:
                mappingType = HSPMappingType.NAVER;
                break;
            case 5:
                mappingType = HSPMappingType.WEIXIN;
                break;
            case 6:
                mappingType = HSPMappingType.TWITTER;
                break;
            case 7:
                mappingType = HSPMappingType.COMICOJP;
                break;
            default:
                break;
        }

        return mappingType;
    }

    #region HSPLoginCB, HSPLogoutCB, HSPReMappingAndMemberNoCB, HSPLoadServicePropertiesCB.
    public void OnLogin(HSPResult result, bool isPlayable)
    {
        textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));
        if (result.IsSuccess() && isPlayable)
        {
            textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Member No", HSPCore.GetInstance().GetMemberNo()));
            textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Ticket", HSPCore.GetInstance().GetTicket()));
            textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Is Logged in", HSPCore.IsLoggedIn));
            textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Login type", HSPCore.GetInstance().GetLoginType()));
        }
    }

    public void OnLogout(HSPResult result)
    {
        textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));
        textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Is Logged in", HSPCore.IsLoggedIn));
    }

    public void OnIdpIDMap(HSPResult result, long prevMemberNo)
    {
        textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));
        if (result.IsSuccess())
        {
            textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Member No", HSPCore.GetInstance().GetMemberNo()));
            textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Ticket", HSPCore.GetInstance().GetTicket()));
            textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Login type", HSPCore.GetInstance().GetLoginType()));
        }
        else if (result.GetCode() == HSPResult.HSPResultCode.HSP_RESULT_CODE_ALREADY_MAPPED_ACCOUNT_TO_SNO)
        {
            textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Previous Member No", prevMemberNo));
        }
    }

    public void OnServicePropertiesLoad(HSPResult result)
    {
        textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));
    }
    #endregion
}
