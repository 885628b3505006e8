// 값의 이름(소문자)이 paramAction 테이블의 열 이름이다. 코드에서 이름으로 쓰는 값은 없다.
public enum EKParamType
{
}
