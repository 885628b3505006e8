/*
 * Exposes the native SDK's configuration as static properties. Each property writes through
 * HspNativeBridge.ConfigCall and reads through HspNativeBridge.ConfigGet, keyed by an HspConfig
 * entry, so every read goes back to the native side. The launching zone and log level enums are
 * turned into fixed strings on write and parsed back on read, and any unrecognised value falls to
 * a default. The other settings pass strings, longs and bools through unchanged. A general
 * key/value channel under HspConfig.CONFIG_INFO backs StoreId and is also public, and the nested
 * classes hold code constants for callers to pass in.
 */
using System.Collections.Generic;
using UnityEngine;
using NE.Hsp;

public class HSPConfiguration
{
    //
    // Private members
    //
    private static Dictionary<string, int> vl;
    private const string LOG_LEVEL_NONE = "NONE";
    private const string LOG_LEVEL_LOW = "LOW";
    private const string LOG_LEVEL_MIDDLE = "MIDDLE";
    private const string LOG_LEVEL_HIGH = "HIGH";
    private const string LAUNCHINGZONE_ALPHA_KR = "ALPHA-KR";
    private const string LAUNCHINGZONE_ALPHA_JP = "ALPHA-JP";
    private const string LAUNCHINGZONE_KAKAOGAME = "KAKAOGAME";
    private const string LAUNCHINGZONE_REAL_JP = "REAL-JP";
    private const string LAUNCHINGZONE_REAL_US = "REAL-US";
    private const string LAUNCHINGZONE_REAL_TOAST = "REAL-TOAST";
    private const string LAUNCHINGZONE_REAL_TOAST_CN = "REAL-TOAST-CN";
    private const string KEY_STORE_ID = "HSP_PAYMENT_STORE_ID";

    /// <summary>
    /// Two-letter codes meant for MarketCode, per its summary; the chosen string is handed to the
    /// native side unchanged.
    /// </summary>
    public class Markets
    {
        public const string APPLE   = "KA";
        public const string GOOGLE  = "KG";
        public const string TSTORE  = "KS";
        public const string _360    = "C3";
        public const string BAIDU   = "CB";
        public const string _91     = "C9";
        public const string XIAOMI  = "CX";
        public const string UC      = "CU";
        public const string BILIBILI= "CI";
        public const string FLYME   = "CF";
        public const string _37     = "CA";
        public const string RAKUTEN = "JR";
        public const string HUAWEI  = "CH";
        public const string OPPO    = "CP";
        public const string WANDOU  = "CN";
        public const string ANZHI   = "CZ";
        public const string OTAKU   = "CK";
        public const string OTAKUCHANNEL = "CC";
    }

    /// <summary>
    /// Uses the same member names as Markets but different values, so a constant from one set
    /// cannot stand in for the matching one in the other.
    /// </summary>
    public class AndroidStores
    {
        public const string GOOGLE  = "GG";
        public const string TSTORE  = "TS";
        public const string _360    = "A1";
        public const string BAIDU   = "A3";
        public const string XIAOMI  = "A4";
        public const string UC      = "A2";
        public const string BILIBILI= "A7";
        public const string FLYME   = "A8";
        public const string _37     = "A9";
        public const string RAKUTEN = "RK";
        public const string HUAWEI  = "AA";
        public const string OPPO    = "AB";
        public const string WANDOU  = "AC";
        public const string ANZHI   = "AG";
        public const string OTAKU   = "AH";
        public const string OTAKUCHANNEL = "AI";
    }

    /// <summary>
    /// Convert to unity launching zone type to hsp sdk launching zone type
    /// </summary>
    public static HSPLaunchingZoneType ConvertUnityLaunchingZone(string zone)
    {
        // The string switch is an exact, case-sensitive match, and null falls to default.
        // "REAL-JP" gives REAL_JP, but "real-jp", an unknown zone or null all give ALPHA_KR.
        switch(zone)
        {
            case LAUNCHINGZONE_ALPHA_KR:
                return HSPLaunchingZoneType.ALPHA_KR;
            case LAUNCHINGZONE_ALPHA_JP:
                return HSPLaunchingZoneType.ALPHA_JP;
            case LAUNCHINGZONE_KAKAOGAME:
                return HSPLaunchingZoneType.KAKAOGAME;
            case LAUNCHINGZONE_REAL_JP:
                return HSPLaunchingZoneType.REAL_JP;
            case LAUNCHINGZONE_REAL_US:
                return HSPLaunchingZoneType.REAL_US;
            case LAUNCHINGZONE_REAL_TOAST:
                return HSPLaunchingZoneType.REAL_TOAST;
            case LAUNCHINGZONE_REAL_TOAST_CN:
                return HSPLaunchingZoneType.REAL_TOAST_CN;
            default:
                return HSPLaunchingZoneType.ALPHA_KR;
        }
    }

    /// <summary>
    /// Select launching zone. 
    /// Use <code>HSPLaunchingZoneType.ALPHA_KR</code> in dev or qa phase.
    /// </summary>
    public static HSPLaunchingZoneType LaunchingZone
    {
        set
        {
            // This is the inverse of ConvertUnityLaunchingZone, so a value written here can be
            // read back through the getter. The default branch catches enum values outside the
            // listed cases, such as an integer cast, and sends "ALPHA-KR".
            string zone = null;
            switch(value)
            {
                case HSPLaunchingZoneType.ALPHA_KR:
                    zone = LAUNCHINGZONE_ALPHA_KR;
                    break;
                case HSPLaunchingZoneType.ALPHA_JP:
                    zone = LAUNCHINGZONE_ALPHA_JP;
                    break;
                // This value is never stored as itself. A warning is logged and the REAL-TOAST
                // string is sent, so reading LaunchingZone afterwards returns REAL_TOAST, not the
                // value that was set.
                case HSPLaunchingZoneType.KAKAOGAME:
                    HSPLog.Warn("Use REAL_TOAST zone instead of KAKAOGAME zone.");
                    zone = LAUNCHINGZONE_REAL_TOAST;
                    break;
                case HSPLaunchingZoneType.REAL_JP:
                    zone = LAUNCHINGZONE_REAL_JP;
                    break;
                case HSPLaunchingZoneType.REAL_US:
                    zone = LAUNCHINGZONE_REAL_US;
                    break;
                case HSPLaunchingZoneType.REAL_TOAST:
                    zone = LAUNCHINGZONE_REAL_TOAST;
                    break;
                case HSPLaunchingZoneType.REAL_TOAST_CN:
                    zone = LAUNCHINGZONE_REAL_TOAST_CN;
                    break;
                default:
                    zone = LAUNCHINGZONE_ALPHA_KR;
                    break;
            }
            // Only the string form reaches the native side. The getter depends on that string
            // matching one of the constants above.
            HspNativeBridge.ConfigCall(HspConfig.LAUNCHING_ZONE, zone);
        }

        get
        {
            // The zone is re-read from native config on every access and parsed. A native value
            // that matches no constant reads back as ALPHA_KR.
            return ConvertUnityLaunchingZone(HspNativeBridge.ConfigGet<string>(HspConfig.LAUNCHING_ZONE));
        }
    }

    /// <summary>
    /// Get or Set log level.
    /// </summary>
    public static HSPLogLevelType LogLevel
    {
        set
        {
            // NONE has no case of its own. It and any out-of-range enum value go through default,
            // which sends "NONE".
            switch (value)
            {
                case HSPLogLevelType.LOW:
                    HspNativeBridge.ConfigCall(HspConfig.LOG_LEVEL, LOG_LEVEL_LOW);
                    break;
                case HSPLogLevelType.MIDDLE:
                    HspNativeBridge.ConfigCall(HspConfig.LOG_LEVEL, LOG_LEVEL_MIDDLE);
                    break;
                case HSPLogLevelType.HIGH:
                    HspNativeBridge.ConfigCall(HspConfig.LOG_LEVEL, LOG_LEVEL_HIGH);
                    break;
                default:
                    HspNativeBridge.ConfigCall(HspConfig.LOG_LEVEL, LOG_LEVEL_NONE);
                    break;
            }
        }
        get
        {
            // Only the three exact strings below map to a level. Null, "NONE" or any other text
            // returns NONE, so set and get round-trip for all four named values.
            string logLevel = HspNativeBridge.ConfigGet<string>(HspConfig.LOG_LEVEL);

            if (logLevel == LOG_LEVEL_HIGH)
            {
                return HSPLogLevelType.HIGH;
            }
            else if (logLevel == LOG_LEVEL_MIDDLE)
            {
                return HSPLogLevelType.MIDDLE;
            }
            else if (logLevel == LOG_LEVEL_LOW)
            {
                return HSPLogLevelType.LOW;
            }

            return HSPLogLevelType.NONE;
        }
    }

    /// <summary>
    /// Set this in case multiple market exists in native extension.
    /// HSPConfiguration.Markets.XXXX constants could be used.
    /// </summary>
    public static string MarketCode
    {
        set
        {
            // Nothing is checked here. Any string, including one outside Markets, is forwarded as
            // is.
            HspNativeBridge.ConfigCall(HspConfig.MARKET_CODE, value);
        }
        get
        {
            return HspNativeBridge.ConfigGet<string>(HspConfig.MARKET_CODE);
        }
    }

    /// <summary>
    /// Set TCP timeout.
    /// </summary>
    public static long TimeoutTCP
    {
        set
        {
            // The value is forwarded without a range check, so zero or a negative number reaches
            // the native side unchanged.
            HspNativeBridge.ConfigCall(HspConfig.TIMEOUT_TCP, value);
        }

        get
        {
            return HspNativeBridge.ConfigGet<long>(HspConfig.TIMEOUT_TCP);
        }
    }

    /// <summary>
    /// Set HTTP timeout.
    /// </summary>
    public static long TimeoutHTTP
    {
        set
        {
            // Like TimeoutTCP, the value is passed straight through under its own HspConfig key,
            // with no validation in this class.
            HspNativeBridge.ConfigCall(HspConfig.TIMEOUT_HTTP, value);
        }

        get
        {
            return HspNativeBridge.ConfigGet<long>(HspConfig.TIMEOUT_HTTP);
        }
    }

    /// <summary>
    /// Use Load API UI for version check
    /// </summary>
    public static bool UseUiForVersionCheck
    {
        set
        {
            // The bool setters from here down only forward the flag. When it takes effect depends
            // on the native side, not on this code.
            HspNativeBridge.ConfigCall(HspConfig.USE_UI_FOR_VERSION_CHECK, value);
        }

        get
        {
            return HspNativeBridge.ConfigGet<bool>(HspConfig.USE_UI_FOR_VERSION_CHECK);
        }

    }

    /// <summary>
    /// Use Load API UI for maintenance
    /// </summary>
    public static bool UseUiForMaintenance
    {
        set
        {
            HspNativeBridge.ConfigCall(HspConfig.USE_UI_FOR_MAINTENANCE, value);
        }

        get
        {
            return HspNativeBridge.ConfigGet<bool>(HspConfig.USE_UI_FOR_MAINTENANCE);
        }

    }

    /// <summary>
    /// Use push service
    /// </summary>
    public static bool UsePush
    {
        set
        {
            HspNativeBridge.ConfigCall(HspConfig.USE_PUSH, value);
        }

        get
        {
            return HspNativeBridge.ConfigGet<bool>(HspConfig.USE_PUSH);
        }
    }

    /// <summary>
    /// Set WebView's hardware acceleration on or off
    /// </summary>
    public static bool UseWebviewHardwareAcceleration
    {
        set
        {
            HspNativeBridge.ConfigCall(HspConfig.USE_WEBVIEW_HARDWAREACCELATED, value);
        }

        get
        {
            return HspNativeBridge.ConfigGet<bool>(HspConfig.USE_WEBVIEW_HARDWAREACCELATED);
        }
    }

    public static string StoreId
    {
        set
        {
            // This stores the value through the general key/value channel under KEY_STORE_ID
            // rather than a dedicated HspConfig entry. It is the same as calling
            // SetConfigurationInfo with that key.
            SetConfigurationInfo(KEY_STORE_ID, value);
        }
        get
        {
            return GetConfigurationInfo(KEY_STORE_ID);
        }
    }

    public static string GetConfigurationInfo(string key)
    {
        // This reads an arbitrary string setting by key from the CONFIG_INFO channel. Only keys
        // written through SetConfigurationInfo or StoreId are known from this class.
        return HspNativeBridge.ConfigGet<string>(HspConfig.CONFIG_INFO, key);
    }

    public static void SetConfigurationInfo(string key, string val)
    {
        // This writes a key/value pair under CONFIG_INFO. Passing the same key again goes to the
        // native side as a fresh call with the new value.
        HspNativeBridge.ConfigCall(HspConfig.CONFIG_INFO, key, val);
    }
}
