using UnityEngine;
using System;
using System.Collections.Generic;
using NE.Hsp;

/// <summary>
/// Obsolete without the error flag, so callers still compile, with a warning.
/// </summary>
[Obsolete("HSPAmigo is deprected")]
public class HSPAmigo {

  /** 맺어진 세력 관계 tpye */
  public enum RelationCode {
    /** 메이트 */
    RELATION_MATE = 0,
    /** 메이트 목록 확인한 상태 */
    RELATION_MATE_PROPOSED = 1,
    /** 메이트 시도 차단 */
    RELATION_MATE_PROPOSAL_BLOCK = 2,
    /** 메이트 차단 */
    RELATION_MATE_BLOCK = 3,
    /** 메이트 관계 없음 */
    RELATION_NONE = 4,
  }


  /** 맺어진 세력 관계에 따른 결과 type */
  public enum RelationResultType {
    /** 성공 */
    RESULT_SUCCESS = 0,
    /** 시스템 오류 */
    RESULT_SYSTEM_ERROR = 1,
    /** 메이트가 이미 승인함 */
    RESULT_ALREADY_ACCEPTED = 2,
    /** 메이트가 이미 제안됨 */
    RESULT_ALREADY_REQUESTED = 3,
    /** 대상 메이트가 이미 차단함 */
    RESULT_ALREADY_BLOCKED = 4,
    /** 메이트가 이미 존재함 */
    RESULT_ALREADY_MATE = 5,
    /** 메이트가 존재하지 않음 */
    RESULT_NO_MATE = 6,
  }

  /** 제안 대상 타입 */
  public enum ProposedType{
    /** 내가 제안한 메이트 */
    PROPOSED_FROM_ME,
    /** 나에게 제안한 메이트 */
    PROPOSED_TO_ME
  }

  /** 소셜 포인트 타입 */
  public enum SocialPointType {
    /** 소셜 포인트 추가 */
    SOCIAL_POINT_ADD,
    /** 소셜 포인트 갱신 */
    SOCIAL_POINT_UPDATE
  }

  /** 팔로우 할 수 있는 리스트의 유형 */
  public enum FollowingType{
    /** 회원을 팔로워한 리스트 */
    FOLLOWER,
    /** 회원이 팔로우한 리스트 */
    FOLLOWEE,
    /** 서로 팔로우한 리스트 */
    MUTUAL_FOLLOW
  }

  /// <summary>
  /// Outcome of one relation change between MemberNo and OpponentMemberNo.
  /// </summary>
  public class HSPAmigoRelationResult {
    public long MemberNo { get; set; }

    public long OpponentMemberNo { get; set; }

    public RelationResultType Result {  get; set; }
  }

  public class HSPAmigoRelationInfo {
    /// <summary>
    /// Property names are public surface, so renaming any of them breaks callers.
    /// </summary>
    public string GroudId { get; set; }

    public long MemberNo { get; set; }

    public long OpponentMemberNo { get; set; }

    public RelationCode Code { get; set; }

    public long SocialPoint { get; set; }

    public string ExtraData { get; set; }

    /// <summary>
    /// RegDate stays a raw string; nothing here parses it.
    /// </summary>
    public string RegDate { get; set; }
  }

  /** HSPAmigoCB delegate */
  public interface HSPAmigoCB {
    /** server 콜백 결과
    * @param HSPResult HSPAmigo 서버 접속 결과
    */
    void OnResult(HSPResult result);
  }

  /** HSPAmigoRelationResultCB delegate */
  public interface HSPAmigoRelationResultCB {
    /** server 콜백 결과
    * @param relationResultList 요청한 메이트 리스트 결과 리스트
    * @param HSPResult HSPAmigo 서버 접속 결과
    */
    void OnReceive(List<HSPAmigoRelationResult> relationResultList, HSPResult result);
  }

  /** HSPAmigoRelationsCB delegate */
  public interface HSPAmigoRelationsCB {
    /** server 콜백 결과
    * @param relationInfos 요청한 메이트 리스트 결과 리스트
    * @param HSPResult HSPAmigo 서버 접속 결과
    */
    void OnReceive(List<HSPAmigoRelationInfo> relationInfos, HSPResult result);
  }

  /** HSPAmigoMatesCountCB delegate */
  public interface HSPAmigoMatesCountCB {
    /** server 콜백 결과
    * @param count 요청한 메이트 수
    * @param HSPResult HSPAmigo 서버 접속 결과
    */
    void OnReceive(long count, HSPResult result);
  }

  /** HSPAmigoMatesCB delegate */
  public interface HSPAmigoMatesCB {
    /** server 콜백 결과
    * @param memberNos 요청한 메이트 리스트 결과 리스트
    * @param result HSPAmigo 서버 접속 결과
    */
    void OnReceive(List<long> memberNos, HSPResult result);
  }

  /** HSPAmigoQuerySocialPointCB delegate */
  public interface HSPAmigoQuerySocialPointCB {
    /** server 콜백 결과
    * @param socialPoint 요청한 socialpoint
    * @param result HSPAmigo 서버 접속 결과
    */
    void OnReceive(long socialPoint, HSPResult result);
  }

  /** HSPAmigoQueryExtraDataCB delegate */
  public interface HSPAmigoQueryExtraDataCB {
    /** server 콜백 결과
    * @param extraData 확장 필드
    * @param result HSPAmigo 서버 접속 결과
    */
    void OnReceive(string extraData, HSPResult result);
  }

  /// <summary>
  /// Instances carry no state; every operation is static.
  /// </summary>
  public HSPAmigo(){}

  /** 메이트 등록 제안
  * @param memberNos 메이트 등록 제안할 사용자 회원번호 <br> 최대 20개의 회원번호까지 설정 가능
  * @param HSPAmigoRelationResultCB server의 응답 함수 delegate <br> HSPAmigoRelationResultCB.OnReceive(한번에 20명 넘는 숫자를 처리하면, 첫 20개의 회원번호에 대해서만 유효하다)
  */
  public static void ProposeMates(List<long> memberNos, HSPAmigoRelationResultCB callback)
  {
      // The first argument is the operation code the bridge dispatches on. Each method here owns
      // one code from 0 to 25, so codes must stay unique and unchanged. Lists longer than 20 are
      // passed on as they are; per the doc only the first 20 take effect.
      HspNativeBridge.AmigoCall(0, callback, memberNos);
  }

  /** 메이트 등록 승인
  * @param memberNos 메이트 등록 승인할 사용자 회원번호 리스트 <br> 최대 20개의 회원번호까지 설정 가능
  * @param HSPAmigoRelationResultCB server의 응답 함수 delegate <br> HSPAmigoRelationResultCB.OnReceive(한번에 20명 넘는 숫자를 처리하면, 첫 20개의 회원번호에 대해서만 유효하다)
  */
  public static void AcceptMates(List<long> memberNos, HSPAmigoRelationResultCB callback)
  {
      // Same list and callback shape as ProposeMates; only the operation code differs.
      HspNativeBridge.AmigoCall(1, callback, memberNos);
  }

  /** 메이트 등록 거절
  * @param memberNos 메이트 등록 거절할 사용자 회원번호 리스트 <br> 최대 20개의 회원번호까지 설정 가능
  * @param HSPAmigoRelationResultCB server의 응답 함수 delegate <br> HSPAmigoRelationResultCB.OnReceive(한번에 20명 넘는 숫자를 처리하면, 첫 20개의 회원번호에 대해서만 유효하다)
  */
  public static void RejectMates(List<long> memberNos, HSPAmigoRelationResultCB callback)
  {
      HspNativeBridge.AmigoCall(2, callback, memberNos);
  }

  /** 메이트 해지
  * @param memberNos 메이트 해지할 사용자 회원번호 리스트 <br> 최대 20개의 회원번호까지 설정 가능
  * @param HSPAmigoRelationResultCB server의 응답 함수 delegate <br> HSPAmigoRelationResultCB.OnReceive(한번에 20명 넘는 숫자를 처리하면, 첫 20개의 회원번호에 대해서만 유효하다)
  */
  public static void DismissMates(List<long> memberNos, HSPAmigoRelationResultCB callback)
  {
      HspNativeBridge.AmigoCall(3, callback, memberNos);
  }

  /** 메이트 등록 제안 취소(메이트 수신차단 해제에 사용함)
  * @param memberNos 메이트 제거할 사용자 회원번호 리스트 <br> 최대 20개의 회원번호까지 설정 가능
  * @param HSPAmigoRelationResultCB server의 응답 함수 delegate <br> HSPAmigoRelationResultCB.OnReceive(한번에 20명 넘는 숫자를 처리하면, 첫 20개의 회원번호에 대해서만 유효하다)
  */
  public static void DeleteMatesProposal(List<long> memberNos, HSPAmigoRelationResultCB callback)
  {
      // Per the doc this call is also how a mate's receive block is lifted.
      HspNativeBridge.AmigoCall(4, callback, memberNos);
  }

  /** 메이트 차단
  * @param memberNos 메이트 차단할 사용자 회원번호 리스트 <br> 최대 20개의 회원번호까지 설정 가능
  * @param HSPAmigoRelationResultCB server의 응답 함수 delegate <br> HSPAmigoRelationResultCB.OnReceive(한번에 20명 넘는 숫자를 처리하면, 첫 20개의 회원번호에 대해서만 유효하다)
  */
  public static void BlockMates(List<long> memberNos, HSPAmigoRelationResultCB callback)
  {
      HspNativeBridge.AmigoCall(5, callback, memberNos);
  }

  /** 제안된 메이트 수 얻기
  * @param type HSPAmigo.ProposedType으로 확인
  * @param HSPAmigoMatesCountCB server의 응답 함수 delegate <br> HSPAmigoMatesCountCB.OnReceive
  */
  public static void QueryProposedMatesCount(ProposedType type, HSPAmigoMatesCountCB callback)
  {
      // type is passed as the enum itself, not cast to int as in RequestSetSocialPoint and the
      // following-list calls.
      HspNativeBridge.AmigoCall(6, callback, type);
  }

  /** 제안된 메이트 리스트 얻기
  * @param type HSPAmigo.ProposedType로 확인
  * @param index 읽기 시작할 위치 index <br> 제안 메이트 리스트 0, 1, 2 ...
  * @param count 읽어 들일 제안 메이트 수
  * @param HSPAmigoMatesCMatesCB server의 응답 함수 delegate <br> HSPAmigoMatesCB.OnReceive
  */
  public static void QueryProposedMates(ProposedType type, long index, long count, HSPAmigoMatesCB callback)
  {
      // index is a zero-based start and count the number to read, e.g. index 20 with count 10 asks
      // for entries 20 through 29.
      HspNativeBridge.AmigoCall(7, callback, type, index, count);
  }

  /** 메이트 숫자 얻기
  * @param HSPAmigoMatesCountCB server의 응답 함수 delegate <br> HSPAmigoMatesCountCB.OnReceive
  */
  public static void QueryAmigoMatesCount(HSPAmigoMatesCountCB callback)
  {
      // Takes no arguments beyond the callback; the bridge gets only the code.
      HspNativeBridge.AmigoCall(8, callback);
  }

  /** 메이트 리스트 얻기
  * @param index 읽기 시작할 위치 index <br> 메이트 리스트 0, 1, 2 ...
  * @param count 읽어 들일 메이트 수
  * @param HSPAmigoMatesCMatesCB server의 응답 함수 delegate <br> HSPAmigoMatesCB.OnReceive
  */
  public static void QueryAmigoMates(long index, long count, HSPAmigoMatesCB callback)
  {
      // Same paging as QueryProposedMates: zero-based index, then count entries.
      HspNativeBridge.AmigoCall(9, callback, index, count);
  }

  /** 차단 메이트 숫자 얻기
  * @param HSPAmigoMatesCountCB server의 응답 함수 delegate <br> HSPAmigoMatesCountCB.OnReceive
  */
  public static void QueryAmigoBlockingMembersCount(HSPAmigoMatesCountCB callback)
  {
      HspNativeBridge.AmigoCall(10, callback);
  }

  /** 차단 메이트 리스트 얻기
  * @param index 읽기 시작할 위치 index <br> 메이트 리스트 0, 1, 2 ...
  * @param count 읽어 들일 메이트 수
  * @param HSPAmigoMatesCMatesCB server의 응답 함수 delegate <br> HSPAmigoMatesCB.OnReceive
  */
  public static void QueryAmigoBlockingMembers(long index, long count, HSPAmigoMatesCB callback)
  {
      // Same paging rule; the result lists blocked members, not mates.
      HspNativeBridge.AmigoCall(11, callback, index, count);
  }

  /** 메이트 여부 확인
  * @param memberNos 세력 관계를 알고 싶은 사용자 회원번호 리스트
  * @param HSPAmigoRelationsCB server의 응답 함수 delegate <br> HSPAmigoRelationsCB.OnReceive
  */
  public static void QueryRelations(List<long> memberNos, HSPAmigoRelationsCB callback)
  {
      // Same arguments as QueryRelationsAll; only the code differs (12 here, 17 there).
      HspNativeBridge.AmigoCall(12, callback, memberNos);
  }

  /** 소셜 포인트 추가/갱신 요청
  * @param type 소셜 포인트 관리 유형
  * @param socialPoint 소셜 포인트 <br> 0~99까지 사용자에 의해 설정 가능
  * @param HSPAmigoCB server의 응답 함수 delegate <br> HSPAmigoCB.OnResult
  */
  public static void RequestSetSocialPoint(SocialPointType type, long memberNo, long socialPoint, HSPAmigoCB callback)
  {
      // The cast sends SOCIAL_POINT_ADD as 0 and SOCIAL_POINT_UPDATE as 1, so the member order
      // fixes the request. socialPoint is not checked against the documented 0 to 99 range here.
      HspNativeBridge.AmigoCall(13, callback, (int)type, memberNo, socialPoint);
  }

  /** 소셜 포인트 얻기
  * @param memberNo 게임에 접속한 사용자 회원번호
  * @param HSPAmigoQuerySocialPointCB server의 응답 함수 delegate <br> HSPAmigoQuerySocialPointCB.OnReceive
  */
  public static void QuerySocialPoint(long memberNo, HSPAmigoQuerySocialPointCB callback)
  {
      HspNativeBridge.AmigoCall(14, callback, memberNo);
  }

  /** 확장 필드 추가/갱신 요청
  * @param memberNo 게임에 접속한 사용자 회원번호
  * @param extraData 확장 필드 데이터
  * @param HSPAmigoCB server의 응답 함수 delegate <br> HSPAmigoCB.OnResult
  */
  public static void RequestSetExtraData(long memberNo, string extraData, HSPAmigoCB callback)
  {
      // extraData is passed as given; no length or null check is made on this side.
      HspNativeBridge.AmigoCall(15, callback, memberNo, extraData);
  }

  /** 확장 필드 얻기
  * @param memberNo 게임에 접속한 사용자 회원번호
  * @param HSPAmigoQueryExtraDataCB server의 응답 함수 delegate <br> HSPAmigoQueryExtraDataCB.OnReceive
  */
  public static void QueryExtraData(long memberNo, HSPAmigoQueryExtraDataCB callback)
  {
      HspNativeBridge.AmigoCall(16, callback, memberNo);
  }

  /** 메이트 여부 확인 - 메이트 아님도 포함
     * @param memberNos 세력 관계를 알고 싶은 사용자 회원번호 셋 <br> 최대 20개의 회원번호까지 설정 가능
     * @param HSPAmigoRelationsCB server의 응답 함수 delegate <br> HSPAmigoRelationsCB.onReceive(한번에 20명 넘는 숫자를 처리하면, 첫 20개의 회원번호에 대해서만 유효하다)
     */
  public static void QueryRelationsAll(List<long> memberNos, HSPAmigoRelationsCB callback) {
      // Unlike QueryRelations, per the doc this also reports members with no relation.
      HspNativeBridge.AmigoCall(17, callback, memberNos);
  }

  /** 팔로우 요청
    * @param memberNos 팔로우 할 사용자 회원번호 리스트 <br> 최대 20개의 회원번호까지 설정 가능
    * @param HSPAmigoRelationResultCB server의 응답 함수 delegate <br> HSPAmigoRelationResultCB.OnReceive(한번에 20명 넘는 숫자를 처리하면, 첫 20개의 회원번호에 대해서만 유효하다)
    */
  public static void RequestSetFollowers(List<long> memberNos, HSPAmigoRelationResultCB callback) {
      HspNativeBridge.AmigoCall(18, callback, memberNos);
  }

  /** 팔로우 해지
    * @param memberNos 팔로우 해지할 사용자 회원번호 리스트 <br> 최대 20개의 회원번호까지 설정 가능
    * @param HSPAmigoRelationResultCB server의 응답 함수 delegate <br> HSPAmigoRelationResultCB.OnReceive(한번에 20명 넘는 숫자를 처리하면, 첫 20개의 회원번호에 대해서만 유효하다)
    */
  public static void DismissFollowers(List<long> memberNos, HSPAmigoRelationResultCB callback) {
      HspNativeBridge.AmigoCall(19, callback, memberNos);
  }

  /** 팔로우 or 서로 팔로우한 숫자 얻기
    * @param type 팔로우 리스트 조건 유형
    * @param HSPAmigoMatesCountCB server의 응답 함수 delegate <br> HSPAmigoMatesCountCB.OnReceive
    */
  public static void QueryFollowingCount(FollowingType type, HSPAmigoMatesCountCB callback) {
      // Member order fixes the value sent: FOLLOWER 0, FOLLOWEE 1, MUTUAL_FOLLOW 2.
      HspNativeBridge.AmigoCall(20, callback, (int)type);
  }

  /** 팔로우 or 서로 팔로우 리스트 얻기
    * @param type 팔로우 리스트 조건 유형
    * @param index 읽기 시작할 위치 index
    * @param count 읽어 들일 메이트 수
    * @param HSPAmigoMatesCMatesCB server의 응답 함수 delegate <br> HSPAmigoMatesCB.OnReceive
    */
  public static void QueryFollowingList(FollowingType type, long index, long count, HSPAmigoMatesCB callback) {
      // Same type cast as QueryFollowingCount, plus zero-based index and count paging.
      HspNativeBridge.AmigoCall(21, callback, (int)type, index, count);
  }

  /** 메이트 제한 갯수 얻기
     * @param HSPAmigoMatesCountCB server의 응답 함수 delegate <br> HSPAmigoMatesCountCB.OnReceive
     */
  public static void QueryMatesLimitCount(HSPAmigoMatesCountCB callback) {
      HspNativeBridge.AmigoCall(22, callback);
  }

  /** 메이트 등록 제안 차단
     * @param memberNos 메이트 등록 제안 차단할 사용자 회원번호 리스트 <br> 최대 20개 설정가능
     * @param HSPAmigoRelationResultCB server의 응답 함수 delegate <br> HSPAmigoRelationResultCB.OnReceive(한번에 20명 넘는 숫자를 처리하면, 첫 20개의 회원번호에 대해서만 유효하다)
     */
  public static void BlockProposalMates(List<long> memberNos, HSPAmigoRelationResultCB callback) {
      HspNativeBridge.AmigoCall(23, callback, memberNos);
  }

  /** 메이트 등록 제안 차단 해지
     * @param memberNos 메이트 등록 제안 차단해지할 사용자 회원번호 리스트 <br> 최대 20개 설정가능
     * @param HSPAmigoRelationResultCB server의 응답 함수 delegate <br> HSPAmigoRelationResultCB.OnReceive(한번에 20명 넘는 숫자를 처리하면, 첫 20개의 회원번호에 대해서만 유효하다)
     */
  public static void CancelBlockMates(List<long> memberNos, HSPAmigoRelationResultCB callback) {
      HspNativeBridge.AmigoCall(24, callback, memberNos);
  }

  /** 자동 메이트 등록
     * @param memberNos 자동 메이트 등록할 사용자 회원번호 리스트 <br> 최대 20개 설정가능
     * @param HSPAmigoCB server의 응답 함수 delegate <br> HSPAmigoCB.OnResult
     */
  public static void RequestAutoAddMates(List<long> memberNos, HSPAmigoCB callback) {
      // The callback gets only one overall HSPResult, no per-member results.
      HspNativeBridge.AmigoCall(25, callback, memberNos);
  }

}
