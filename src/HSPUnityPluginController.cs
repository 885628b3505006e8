/*
 * A MonoBehaviour that, on Awake, publishes itself as the static Instance, survives scene loads,
 * copies its inspector settings into HSPUnityPlugin and attaches HSPCallbackManager to its own
 * GameObject. After that it sends a keep-alive call when the app pauses while logged in, and logs
 * an error if it is destroyed at any time other than quit.
 */
using UnityEngine;
using NE.Hsp;

/// <summary>
/// HSP unity plugin controller.
/// </summary>
public class HSPUnityPluginController : MonoBehaviour
{
    public static HSPUnityPluginController Instance { get; private set; }

    /// <summary>
    /// Both static helpers dereference Instance, so calling them before any Awake has run throws a
    /// NullReferenceException.
    /// </summary>
    public static void AddComponent<T>() where T : Component
    {
        Instance.gameObject.AddComponent<T>();
    }

    public static T GetComponent<T>()
    {
        return Instance.gameObject.GetComponent<T>();
    }

    public int gameNo;
    public HSPLaunchingZoneType serviceZone;
    public HSPAndroidMarkets androidMarket;
    public HSPIOSMarkets iosMarket;

    private bool isQuit = false;

    public string gameId = "GAME_ID";
    public string gameVersion = "1.0.0";
    public LogLevelType logLevel = LogLevelType.INFO;
    public bool useUiForVersionCheck = true;
    public bool useUiForWelcomeMessage = true;
    public bool useUiForMaintenance = true;

    /// <summary>
    /// Settings are read only here, so edits to the public fields after Awake never reach
    /// HSPUnityPlugin. A second controller's Awake would overwrite Instance.
    /// </summary>
    private void Awake()
    {
        Instance = this;

        DontDestroyOnLoad(gameObject);

        HSPUnityPlugin.ObjectName = name;
        HSPUnityPlugin.GameNo = gameNo;
        HSPUnityPlugin.GameId = gameId;
        HSPUnityPlugin.GameVersion = gameVersion;
        HSPUnityPlugin.ServiceZone = serviceZone;
        HSPUnityPlugin.LogLevel = logLevel;
        HSPUnityPlugin.AndroidMarket = androidMarket;
        HSPUnityPlugin.IOSMarket = iosMarket;
        // HSP UI 옵션 
        HSPUnityPlugin.UseUiForVersionCheck = useUiForVersionCheck;
        HSPUnityPlugin.UseUiForWelcomeMessage = useUiForWelcomeMessage;
        HSPUnityPlugin.UseUiForMaintenance = useUiForMaintenance;

        gameObject.AddComponent<HSPCallbackManager>();
    }

    private void OnApplicationPause(bool pause)
    {
		if (pause && HspCoreImpl.Instance.IsLoggedIn)
        {
			HspNativeBridge.CoreCall(HspNativeBridge.CoreAction.ALIVE, null);
        }
    }

    private void OnApplicationQuit()
    {
        isQuit = true;
    }

    /// <summary>
    /// On shutdown Unity calls OnApplicationQuit before OnDestroy, so isQuit suppresses the error
    /// there; any other destroy logs it.
    /// </summary>
    private void OnDestroy()
    {
        if (isQuit)
            return;

        Debug.LogError("Do not destroy this gameObject in order to receive callback.");
    }
}
