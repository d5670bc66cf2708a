namespace EvneZo.Models
{
    /// <summary>
    /// One line of a cash count, passed to IPrintingService.PrintCountingMoney. No member of it is
    /// read in this project (the printing service is not part of it), so it has none yet.
    /// </summary>
    public sealed class CountMoney
    {
    }
}
