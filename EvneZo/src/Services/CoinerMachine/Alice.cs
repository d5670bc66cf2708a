using EvneZo.Interfaces;
using System.Threading.Tasks;

namespace EvneZo.Services.CoinerMachine
{
    /// <summary>
    /// This is a coin machine type that adds no members of its own beyond ICoinerMachine. It has no
    /// protocol behind it: it never becomes ready and takes no payment.
    /// </summary>
    public class Alice : ICoinerMachine
    {
        public Task<bool> Init() => Task.FromResult(false);

        public Task<bool> Close() => Task.FromResult(true);

        public Task<bool> AcceptPayment(decimal value) => Task.FromResult(false);
    }

}
