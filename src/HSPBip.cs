using UnityEngine;
using System;
using System.Collections.Generic;
using NE.Hsp;

public class HSPBip {

    public class LogLevel
    {
        /// <summary>
        /// These strings go verbatim to ReportLog as the level.
        /// </summary>
        public const string DEBUG = "DEBUG";    
        public const string INFO = "INFO"; 
        public const string WARN = "WARN"; 
        public const string ERROR = "ERROR"; 
        public const string FATAL = "FATAL";
    }

    public static void ReportGameLogData(string logType, Dictionary<string, string> data)
    {
        // No callback is passed, so the outcome of this report never reaches the caller.
        HspNativeBridge.UtilCall(10, null, logType, data);
    }

    /*
     * HSPBip.LogLevel.DEBUG 등으로 호출가능하다.
     */
    public static void ReportLog(string logLevel, string message)
    {
        // A null or empty level or message is dropped silently, with no native call.
        if (string.IsNullOrEmpty(logLevel) || string.IsNullOrEmpty(message))
            return;

        HspNativeBridge.UtilCall(11, null, logLevel, message);
    }
    
    /*
    * HSP 회원제
    * <br>
    * 회원가입화면 실패 관련 로깅시 MetaInfo 전송
    * <br>(기존의 REGISTER_ID_ALL).
    *
    */
    [Obsolete("ReportGameMetaInfo is deprecated.")]
    public static void ReportGameMetaInfo(string type, Dictionary<string, string> dataDic, HSPReportGameMetaInfoCB callback)
    {
        // Obsolete as a warning only; callers still compile and the call still runs.
        HspNativeBridge.UtilCall(21, callback, type, dataDic);
    }

    /*
    * HSP 유입경로 추적 [Utility API 스펙]
    *<br>
    * 유입 step 보고시간.
    *<br>
    *
    *  //step : 0 이벤트 오픈 전
    *  //step : 1 이벤트 게재중
    *  //step : 2 이벤트 종료
    */
    [Obsolete("ReportInflowStep is deprecated.")]
    public static void ReportInflowStep(int step, HSPReportInflowStepCB callback)
    {
        HspNativeBridge.UtilCall(22, callback, step);
    }

    /*
    * HSP 게임 접속속도 보고용 [Utility API 스펙]
    */
    [Obsolete("ReportConnectedInfo is deprecated.")]
    public static void ReportConnectedInfo(HSPReportConnectedInfoCB callback)
    {
        HspNativeBridge.UtilCall(23, callback);
    }



    //
    // Nelo2는 더 이상 제공하지 않습니다. 필요한 경우 ReportLog 를 사용하세요.
    //
    
    public enum HSPNeloLogLevel
    {
      /// <summary>
      /// Values follow member order, 0 to 4, and are sent as int.
      /// </summary>
      HSP_NELOLOGLEVEL_DEBUG,
      HSP_NELOLOGLEVEL_INFO,
      HSP_NELOLOGLEVEL_WARN,
      HSP_NELOLOGLEVEL_ERROR,
      HSP_NELOLOGLEVEL_FATAL
    }

    /// <summary>
    /// The error flag makes any call a compile error, so this empty body is never reached from
    /// compiled callers.
    /// </summary>
    [Obsolete("ReportNeloLog is deprecated, use ReportLog.", true)]
    public static void ReportNeloLog(HSPNeloLogLevel level, string message)
    {

    }
    [Obsolete("ReportNeloLog is deprecated, use ReportLog.", true)]
    public static void ReportNeloLog(HSPNeloLogLevel level, string stabilityCode, string message, string code, string location)
    {
        HspNativeBridge.UtilCall(24, (int)level, stabilityCode, message, code, location);
    }

    [Obsolete("ReportNeloStabilityIndex is deprecated, use ReportLog.", true)]
    public static void ReportNeloStabilityIndex(HSPNeloLogLevel level, string stabilityCode, string code)
    {
        // Also compile-blocked by the error flag; level is cast to int by member order.
        HspNativeBridge.UtilCall(25, null, (int)level, stabilityCode, code);
    }

    /*
    * HSPBip.ReportGameMetaInfo() 의 콜백 함수
    */
    public interface HSPReportGameMetaInfoCB
    {
      void OnGameMetaInfoReport (HSPResult result);
    }

    /*
    * HSPBip.ReportInflowStep() 의 콜백 함수
    */
    public interface HSPReportInflowStepCB
    {
      void OnInflowStepReport (HSPResult result);
    }

    /*
    * HSPBip.ReportConnectedInfo() 의 콜백 함수
    */
    public interface HSPReportConnectedInfoCB
    {
      void OnConnectedInfoReport (HSPResult result);
    }
}
