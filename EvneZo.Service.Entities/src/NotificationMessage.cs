/*
 * Holds a JSON data string, a client ID and a MessageType, whose only value is Information.
 */
namespace EvneZo.Service.Entities
{
    public enum MessageType
    {
        Information,
    }

    public class NotificationMessage
    {
        public string DataJson { get; set; }

        public MessageType MessageType { get; set; }

        public string ClientID { get; set; }
    }
}
