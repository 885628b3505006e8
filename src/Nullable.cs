// null でなければ true: if (item) と書けるようにする基底クラス
public class Nullable
{
	public static implicit operator bool(Nullable o)
	{
		return (object)o != null;
	}
}
