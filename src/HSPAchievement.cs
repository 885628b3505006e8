using UnityEngine;
using System;
using System.Collections.Generic;
using NE.Hsp;

/** 업적 정보 */
public class HSPAchievement: IDisposable {
  /// <summary>
  /// Index handle shared with the native side: the Java object is built with it, and Dispose
  /// releases it through HspNativeBridge.
  /// </summary>
  private int _index;
  private AndroidJavaObject jo;

  public HSPAchievement(int index)
  {
    _index = index;
    jo = new AndroidJavaObject("com.evlerel.hsp.deprecated.HspAchievement",_index);
  }

  /** 업적 리스트 얻기 응답 콜백 인터페이스 */
  public interface HSPLoadAchievementsCB {
    /** 업적 리스트 얻기 응답 콜백 메서드 */
    void OnAchievementsLoad(List<HSPAchievement> achievements, int totalScore, int totalCount, int totalAchievedScore, int totalAchievedCount, HSPResult result);
  }

  /** 전체 업적 점수, 달성한 업적 점수 수 얻기 응답 콜백 인터페이스 */
  public interface HSPLoadAchievedInfoCB {
    /** 달성한 업적 점수, 점수 수 얻기 응답 콜백 메서드
    * @param totalAchievedScore 서버에서 응낭한 달성한 업적 점수
    * @param totalAchievedCount 서버에서 응낭한 달성한 업적 수
    * @param result 서버 응답 결과
    */
    void OnAchievedInfoLoad(int totalAchievedScore, int totalAchievedCount, HSPResult result);
  }

  /** 업적 달성 상태 전송 응답 콜백 인터페이스 */
  public interface HSPReportAchievementCB {
    /** 달성 상태 전송 응답 콜백 메서드
    * @param result 서버 응답 결과
    */
    void OnAchievementReport(HSPResult result);
  }

  /// <summary>
  /// Dispose frees the bridge entry and then the Java proxy. Every getter below goes through jo, so
  /// none may be called after Dispose.
  /// </summary>
  public void Dispose()
  {
    HspNativeBridge.ReleaseObject(_index);

    jo.Dispose();
  }

  /** 업적 ID 얻기 */
  public string GetAchievementID()
  {
    return jo.Call<string>("getAchievementID");
  }

  /** 업적 제목 얻기 */
  public string GetTitle()
  {
    return jo.Call<string>("getTitle");
  }

  /** 업적 설명 얻기 */
  public string GetDetail()
  {
    return jo.Call<string>("getDetail");
  }

  /** 업적 점수 얻기 */
  public int GetScore()
  {
    return jo.Call<int>("getScore");
  }

  /** 업적 달성시 사용되는 아이콘 URL 얻기 */
  public string GetAchievedIconURL()
  {
    return jo.Call<string>("getAchievedIconURL");
  }

  /** 업적 미달성시 사용되는 아이콘 URL 얻기 */
  public string GetUnachievedIconURL()
  {
    return jo.Call<string>("getUnachievedIconURL");
  }

  /** 업적 달성 상태 얻기 */
  public bool IsAchieved()
  {
    return jo.Call<bool>("isAchieved");
  }

  /** 업적 리스트 얻기  */
  public static void LoadAchievements(int gameNo, long memberNo, HSPLoadAchievementsCB callback)
  {
     // A null callback is not stored and yields id -1, which is still passed to the Java call. The
     // response reaches callback only through this id.
     int id = HSPCallbackHandler.RegisterCallback(callback);
      // The AndroidJavaClass is created per call and disposed by the using block once the static
      // call returns.
      using (var jc = new AndroidJavaClass("com.evlerel.hsp.deprecated.HspAchievement"))
      {
         jc.CallStatic("hspLoadAchievements", gameNo, memberNo, id);
      }
  }

  /** 전체 업적 점수, 달성한 업적 점수 수 얻기 */
  public static void LoadAchievedInfo(int gameNo, long memberNo, HSPLoadAchievedInfoCB callback)
  {
     int id = HSPCallbackHandler.RegisterCallback(callback);
      using (var jc = new AndroidJavaClass("com.evlerel.hsp.deprecated.HspAchievement"))
      {
         jc.CallStatic("hspLoadAchievedInfo", gameNo, memberNo, id);
      }
  }

  /** 업적 달성 상태 전송 **/
  public static void ReportAchievement(string achievementId, HSPReportAchievementCB callback)
  {
     int id = HSPCallbackHandler.RegisterCallback(callback);
      using (var jc = new AndroidJavaClass("com.evlerel.hsp.deprecated.HspAchievement"))
      {
         // Unlike the two loads, this call sends no game or member number, only the achievement
         // ID.
         jc.CallStatic("hspReportAchievement", achievementId, id);
      }
  }

}
