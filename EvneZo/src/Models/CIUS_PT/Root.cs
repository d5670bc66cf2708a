namespace EvneZo.Models.CIUS_PT
{
    /// <summary>
    /// Body of the broker's replies, deserialised whatever the HTTP status: the status and message,
    /// the token of a sign-in, the broker's id of a sent document and the document's number.
    /// </summary>
    public sealed class Root
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string Token { get; set; }
        public int Id { get; set; }
        public string Document { get; set; }
    }
}
