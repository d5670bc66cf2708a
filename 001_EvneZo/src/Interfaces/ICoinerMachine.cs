namespace EvneZo.Interfaces
{
    /// <summary>
    /// A cash machine at the till (Services/CoinerMachine: Cashlogy, Alice). Nothing in the code
    /// calls a member through the interface and Alice implements none, so it declares none:
    /// callers work with the concrete machine (Cashlogy: Init, Close, AcceptPayment).
    /// </summary>
    public interface ICoinerMachine
    {
    }
}
