namespace EvneZo.Models
{
    /// <summary>
    /// One line of a cash count, passed to IPrintingService.PrintCountingMoney. Nothing sets or
    /// reads a member of it, so it declares none.
    /// </summary>
    public sealed class CountMoney
    {
    }
}
