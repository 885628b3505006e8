using System;

// 인게임 UI 메시지 전달: 보낸 메시지를 등록된 수신자(IngameUIManager 등)에게 넘긴다.
public static class UIMessageManager
{
	public static event Action<UIMessageID> onUIMessage;

	public static void SendUIMessage(UIMessageID messageID)
	{
		if (onUIMessage != null)
		{
			onUIMessage(messageID);
		}
	}
}
