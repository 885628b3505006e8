/*
 * Keeps callback objects in one static dictionary keyed by integer handles, so a handle passed to
 * native code can later retrieve its callback.
 */
using System.Collections.Generic;


namespace NE.Hsp
{
  public class HSPCallbackHandler
  {
    private static int handle = 0;
    private static Dictionary<int, object> callbackDic = new Dictionary<int, object>();

    public static int RegisterCallback(object callback)
    {
      if(callback != null) {
        callbackDic.Add(handle, callback);
        // Returns the current handle, then increments it, so registrations get 0, 1, 2 in order.
        return handle ++;
      } else {
        return -1;
      }
    }

    public static object GetCallback(int handle)
    {
      if(callbackDic.ContainsKey(handle)) {
        return callbackDic[handle];
      } else {
        return null;
      }
    }

    public static void UnregisterCallback(int handle)
    {
      if(callbackDic.ContainsKey(handle)) {
        callbackDic.Remove(handle);
      }
    }
  }
}
