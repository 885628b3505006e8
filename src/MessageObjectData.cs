/*
 * List entry for one message: an id and text fixed at construction, plus read and accept flags
 * that callers may change later.
 */
using UnityEngine;

public class MessageObjectData : ListDataBase
{
    public int messageId { get; private set; }
    public string messageString { get; private set; }
    public bool isRead { get; set; }
    public bool isAccept { get; set; }

    public MessageObjectData(int messageId, string messageString, bool isRead, bool isAccept)
    {
        this.messageId = messageId;
        this.messageString = messageString;
        this.isRead = isRead;
        this.isAccept = isAccept;
    }
}
