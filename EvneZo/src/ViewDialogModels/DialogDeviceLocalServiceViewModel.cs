using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvneZo.Models;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Edits the password each device of the organisation uses to sign in to the local sync server
    /// (HTTP Basic with the device id and LocalServerPwd). The server address is shown for
    /// reference; it is edited on the page.
    /// </summary>
    public sealed class DialogDeviceLocalServiceViewModel : BaseDialogViewModel
    {
        private string localServerConnection;
        private IList<Device> devices;

        public string LocalServerConnection
        {
            get => localServerConnection;
            set => SetProperty(ref localServerConnection, value);
        }

        public IList<Device> Devices
        {
            get => devices;
            set => SetProperty(ref devices, value);
        }

        public void Init(string localServerConnection)
        {
            LocalServerConnection = localServerConnection;
            Devices = (DatabaseRepository.GetDevicesLocal() ?? Enumerable.Empty<Device>()).ToList();
        }

        protected override Task OnSaveDialogAsync()
        {
            // Only LocalServerPwd is written back.
            DatabaseRepository.UpdateDevices(Devices);
            return base.OnSaveDialogAsync();
        }
    }
}
