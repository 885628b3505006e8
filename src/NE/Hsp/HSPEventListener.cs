namespace NE.Hsp
{
	using System.Collections.Generic;

	/// <summary>
	/// 핸들 없이 오는 네이티브 이벤트 (onAfter*, onBefore*, onMyProfile*Change, onUi*, onMessageReceive ...) 의 리스너들.
	/// </summary>
	public static class HSPEventListener
	{
		public static List<HSPCore.HSPAfterLoginListener> afterLoginListenerList = new List<HSPCore.HSPAfterLoginListener>();
		public static List<HSPCore.HSPAfterLogoutListener> afterLogoutListenerList = new List<HSPCore.HSPAfterLogoutListener>();
		public static List<HSPCore.HSPAfterResetAccountListener> afterResetAccountListenerList = new List<HSPCore.HSPAfterResetAccountListener>();
		public static List<HSPCore.HSPAfterMappingToAccountListener> afterMappingToAccountListenerList = new List<HSPCore.HSPAfterMappingToAccountListener>();

		public static HashSet<HSPCore.HSPBeforeLoginListener> sReceiveBeforeLoginListenerSet = new HashSet<HSPCore.HSPBeforeLoginListener>();
		public static HashSet<HSPCore.HSPBeforeLogoutListener> sReceiveBeforeLogoutListenerSet = new HashSet<HSPCore.HSPBeforeLogoutListener>();
		public static HashSet<HSPCore.HSPBeforeResetAccountListener> sReceiveBeforeResetAccountListenerSet = new HashSet<HSPCore.HSPBeforeResetAccountListener>();
		public static HashSet<HSPCore.HSPBeforeMappingToAccountListener> sReceiveBeforeMappingToAccountListenerSet = new HashSet<HSPCore.HSPBeforeMappingToAccountListener>();

		public static HashSet<HSPMyProfile.HSPChangeMyProfileListener> sChangeMyProfileListenerSet = new HashSet<HSPMyProfile.HSPChangeMyProfileListener>();
		public static HashSet<HSPUiLauncher.HSPUiEventListener> sUiEventListnerSet = new HashSet<HSPUiLauncher.HSPUiEventListener>();

		public static HashSet<HSPMessage.HSPReceiveMessageListener> sReceiveMessageListenerSet = new HashSet<HSPMessage.HSPReceiveMessageListener>();
		public static HashSet<HSPMessage.HSPReceivePacketListener> sReceivePacketListenerSet = new HashSet<HSPMessage.HSPReceivePacketListener>();
		public static HashSet<HSPMessage.HSPReceivePushNotificationListener> sReceivePushNotificationListenerSet = new HashSet<HSPMessage.HSPReceivePushNotificationListener>();
	}
}
