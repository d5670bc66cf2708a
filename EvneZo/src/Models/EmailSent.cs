/*
 * Records one sent email: the recipient, the send time, an Error text, the TransactionID and
 * MessageID, and the Message.
 */
using System;

namespace EvneZo.Models
{
    public sealed class EmailSent
    {
        public int Id { get; set; }
        public string To { get; set; }
        public DateTime SentDate { get; set; }
        public string Error { get; set; }

        public string TransactionID { get; set; }
        public string MessageID { get; set; }
        public string Message { get; set; }

    }


}
