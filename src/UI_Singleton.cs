/*
 * Gives each UI type one lazily created instance: Instance looks in the scene first, else loads a
 * prefab named after the type, parents it under the lobby UI manager and leaves it inactive until
 * ShowUI. Destroying the instance clears the shared static so the next access recreates it, while
 * quitting makes Instance return null.
 */
using UnityEngine;
using System;
using Lorneren;

public abstract class UI_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T _instance;

    protected Transform _cachedTransform;

    protected static bool applicationIsQuitting = false;
    public static T Instance
    {
        get
        {
            // Once quitting, nothing new is created during shutdown.
            if (applicationIsQuitting)
            {
                return null;
            }
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
					_instance = (Instantiate(ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab, string.Format("UI/Lobby/{0}", typeof(T).Name) ))as GameObject).GetComponent<T>();
					
					// Reparenting keeps the world transform, so local position and scale are reset
					// afterward.
					_instance.transform.parent = LobbyUIManager.Instance.transform;
					_instance.transform.localPosition = Vector3.zero;
					_instance.transform.localScale = Vector3.one;
					_instance.name = _instance.GetType().Name;
					_instance.gameObject.SetActive(false);
                }
            }

            return _instance;
        }
    }


    public static bool HasInstance
    {
        get
        {
            return !IsDestroyed;
        }
    }

    public static bool IsDestroyed
    {
        get
        {
            if (_instance == null)
            {
                return true;
            }

            return false;
        }
    }


    protected virtual void OnDestroy()
    {
        _instance = null;
        _cachedTransform = null;

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    protected virtual void OnApplicationQuit()
    {
        _instance = null;
        _cachedTransform = null;

        applicationIsQuitting = true;
    }


    public Transform cachedTransform
    {
        get
        {
            if (HasInstance && _cachedTransform == null)
            {
                _cachedTransform = _instance.transform;
            }

            return _cachedTransform;
        }
    }


    #region UI interface define

    public virtual void ShowUI(params object[] param)
    {
        gameObject.SetActive(true);
    }

    public virtual void HideUI()
    {
        // Destroying rather than deactivating runs OnDestroy, so the next Instance access loads
        // the prefab again.
        Destroy(_instance.gameObject);
    }

    public virtual void Refresh()
    {

    }

	
    #endregion
}
