using System.Collections.Generic;

// 게임 로그 (네이티브 객체 index)
public class HSPGameLog
{
	protected int _index;

	public HSPGameLog(int index)
	{
		_index = index;
	}

	public interface HSPLoadGameLogsCB
	{
		void OnGameLogsLoad(List<HSPGameLog> gameLogs, HSPResult result);
	}
}
