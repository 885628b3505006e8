public enum EventMessageID
{
}
