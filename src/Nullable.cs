// null 이 아니면 true: if (item) 으로 쓸 수 있게 하는 기본 클래스
public class Nullable
{
	public static implicit operator bool(Nullable o)
	{
		return (object)o != null;
	}
}
