using System.Threading.Tasks;

namespace EvneZo.Interfaces
{
    /// <summary>
    /// A cash machine at the till (Services/CoinerMachine: Cashlogy, Alice), chosen by
    /// LocalDevice.CoinerMachineType. The payment popup takes a cash payment through it
    /// (PopupPrintBillingDocumentViewModel.SaveDocumentAsync): Init, AcceptPayment, then Close.
    /// </summary>
    public interface ICoinerMachine
    {
        Task<bool> Init();
        Task<bool> Close();
        Task<bool> AcceptPayment(decimal value);
    }
}
