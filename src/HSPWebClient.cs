/*
 * Passes a URL to the native bridge under utility code 20: UtilGet checks whether it is supported,
 * and UtilCall processes it and reports through the callback.
 */
using UnityEngine;
using NE.Hsp;

public class HSPWebClient {

      public interface HSPWebClientCB
      {
          void OnResult (string javaScript, HSPResult result);
      }

      public static bool IsSupportedURI(string url)
      {
          return HspNativeBridge.UtilGet<bool>(20, url);
      }

      public static void Process(string url, HSPWebClientCB callback)
      {
          HspNativeBridge.UtilCall(20, callback, url);
      }

}
