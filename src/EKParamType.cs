// 값의 이름(소문자)이 paramAction 테이블의 열 이름이다. src에서 이름으로 쓰인 값은 없다.
public enum EKParamType
{
}
