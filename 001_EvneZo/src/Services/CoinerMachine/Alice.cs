using EvneZo.Interfaces;

namespace EvneZo.Services.CoinerMachine
{
    /// <summary>
    /// This is a coin machine type that adds no members of its own beyond ICoinerMachine.
    /// </summary>
    public class Alice : ICoinerMachine
    {
    }

}
