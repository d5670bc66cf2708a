namespace EvneZo.Models.CIUS_PT
{
    /// <summary>
    /// Body of the broker's replies, deserialised whatever the HTTP status. None of its members is
    /// read in this project yet.
    /// </summary>
    public sealed class Root
    {
    }
}
