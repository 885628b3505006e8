public enum UIMessageID
{
	ShowEFC,
	OnClickPause,
	OnClickExit,
	SendResult,
	SendPVPResult,
}
