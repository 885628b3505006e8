/*
 * Provides virtual Facebook members whose defaults return a null token, log an
 * unsupported-platform error, or do nothing.
 */
using UnityEngine;
using System;

namespace Talvovik.Social
{
  public class BaseSocialPlatform
  {
     virtual public string FBAccessToken
     {
        get
        {
           return null;
        }
     }

     /// <summary>
     /// The callback is never invoked, so callers waiting on it get no response.
     /// </summary>
     virtual public void FBInit(Action callback)
     {
       NE.Hsp.HSPLog.Error("Facebook is unsupported social platform.");
     }

     virtual public void FBLogin(string permissions, Action <string> callback)
     {
       NE.Hsp.HSPLog.Error("Facebook is unsupported social platform.");
     }

     virtual public void FBLogout()
     {
        return;
     }
  }
}
