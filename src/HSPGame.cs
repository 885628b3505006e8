using System.Collections.Generic;

// 게임 정보 (네이티브 객체 index)
public class HSPGame
{
	protected int _index;

	public HSPGame(int index)
	{
		_index = index;
	}

	public interface HSPLoadGamesCB
	{
		void OnGamesLoad(List<HSPGame> games, HSPResult result);
	}
}
