using System.Collections.Generic;

// 게임 메일 (네이티브 객체 index)
public class HSPGameMail
{
	protected int _index;

	public HSPGameMail(int index)
	{
		_index = index;
	}

	public interface HSPLoadGameMailsForPageCB
	{
		void OnGameMailsLoad(List<HSPGameMail> gameMails, int totalPage, HSPResult result);
	}

	public interface HSPQueryNewGameMailCountCB
	{
		void OnGameMailCountReceive(int newGameMailCount, HSPResult result);
	}

	public interface HSPSendGameMailCB
	{
		void OnGameMailSend(HSPGameMail gameMail, HSPResult result);
	}

	public interface HSPRemoveGameMailCB
	{
		void OnGameMailRemove(HSPResult result);
	}

	public interface HSPModifyGameMailCB
	{
		void OnGameMailModify(HSPResult result);
	}
}
