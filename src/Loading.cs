/*
 * Shows one shared loading overlay while any named request is open. Enable and Disable add or
 * remove a name in m_list and call CheckInstance. When an entry is open, CheckInstance creates the
 * overlay and turns off input on every UICamera. Otherwise it starts the shrink animation or
 * destroys the overlay, and restores input. Update plays the shrink and destroys the overlay
 * partway through it.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class Loading : MonoBehaviour
{
    public float m_hideAnimTime = 0.3f;

    private bool m_hideAnim;
    public float m_hideAnimTimer;

    private static Loading m_instance;

    private Transform m_transform;

    public SkeletonAnimation body;

    /// <summary>
    /// Holds the names of callers that requested the overlay. Disable removes a name outright, so
    /// several Enable calls with one name are undone by a single Disable.
    /// </summary>
    private static Dictionary<string, bool> m_list = new Dictionary<string, bool>();

    public static bool isEnable
    {
        get { return m_instance != null && !m_instance.m_hideAnim; }
    }

    static void CheckInstance()
    {
        bool _enable = false;

        // Only Enable writes values, and it always writes true, so the overlay stays while the
        // list has any entry.
        if (m_list.Count > 0)
        {
            foreach (KeyValuePair<string, bool> item in m_list)
            {
                if (item.Value)
                {
                    _enable = true;
                    break;
                }
            }
        }

        if (_enable)
        {
            if (m_instance == null)
            {
                // The overlay is parented to the current UI camera if there is one, else to the
                // lobby or ingame UI manager, else left at the scene root.
                if (UICamera.currentCamera != null)
                {
                    m_instance = Instantiate(ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab, "UI/Loading/Loading")).GetComponent<Loading>();
                    m_instance.transform.parent = UICamera.currentCamera.transform;
                    m_instance.transform.localPosition = Vector3.zero;
                }

                else
                {
                    Transform _parent = null;

                    if (LobbyUIManager.Instance != null)
                    {
                        _parent = LobbyUIManager.Instance.transform;
                    }
                    else if (IngameUIManager.Instance != null)
                    {
                        _parent = IngameUIManager.Instance.transform;
                    }

                    m_instance = Instantiate(ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab, "UI/Loading/Loading")).GetComponent<Loading>();

                    if (_parent != null)
                    {
                        m_instance.transform.parent = _parent;
                        m_instance.transform.localPosition = Vector3.zero;
                    }
                }
            }

            // Input is turned off while the overlay is up. init runs even when the overlay already
            // exists, which cancels a hide animation in progress.
            foreach (UICamera uiCamera in UICamera.list)
            {
                if (uiCamera != null)
                {
                    uiCamera.useKeyboard= false;
                    uiCamera.useMouse = false;
                    uiCamera.useController = false;
                    uiCamera.useTouch = false;
                }
            }
            
            m_instance.init();
        }

        else
        {
            if (m_instance != null)
            {
                // An active overlay shrinks away in Update. An inactive one is destroyed at once,
                // because Update does not run on an inactive object.
                if (m_instance.gameObject.activeSelf)
                {
                    m_instance.m_hideAnim = true;
                }

                else
                {
                    Destroy(m_instance.gameObject);
                    m_instance = null;
                }

                // Input comes back only when no scene change is in progress; mouse input stays off
                // in both branches.
                if (!SceneManager.isProcess)
                {
                    foreach (UICamera uiCamera in UICamera.list)
                    {
                        if (uiCamera != null)
                        {
                            uiCamera.useKeyboard = true;
                            uiCamera.useMouse = false;
                            uiCamera.useController = true;
                            uiCamera.useTouch = true;
                        }
                    }
                }
            }
        }
    }

    // 로딩 Disable
    public static void Disable(string name)
    {
        if (m_list.ContainsKey(name))
        {
            m_list.Remove(name);
        }
        CheckInstance();
    }

    // 로딩 Enable
    public static void Enable(string name)
    {
        if (m_list.ContainsKey(name))
        {
            m_list[name] = true;
        }

        else
        {
            m_list.Add(name, true);
        }

        CheckInstance();
    }

    /// <summary>
    /// Resets the hide animation and the scale. The overlay is then shown only when no scene change
    /// is in progress and the lobby is not on the login screen before the StartGame login state.
    /// </summary>
    void init()
    {
        m_transform = this.transform;

        m_hideAnim = false;
        m_hideAnimTimer = 0;
        m_hideAnimTime = 0.3f;

        m_transform.localScale = Vector3.one;
        gameObject.SetActive((LobbyUIManager.Instance == null || LobbyUIManager.Instance.currentState != LobbyUIManager.LobbyState.Login || LobbyUIManager.Instance.titleUI.currentLoginState >= TitleUI.LoginState.StartGame) && !SceneManager.isProcess);
    }

    /// <summary>
    /// The scale eases from 1 toward 0 over m_hideAnimTime seconds. With 0.3 seconds, the object is
    /// destroyed once the rate reaches 0.6, about 0.18 seconds in.
    /// </summary>
    void Update()
    {
        if (m_hideAnim)
        {
            m_hideAnimTimer += Time.deltaTime;

            float _rate = m_hideAnimTimer / m_hideAnimTime;
            _rate = _rate <= 1 ? _rate : 1;

            m_transform.localScale = Vector3.one * Easing.EaseInOut(1 - _rate, EasingType.Cubic);

            if (_rate >= 0.6)
            {
                Destroy(m_instance.gameObject);
                m_instance = null;
            }
        }
    }

    public static Loading Instance
    {
        get { return m_instance; }
    }
}
