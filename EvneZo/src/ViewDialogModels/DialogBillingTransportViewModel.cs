using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using EvneZo.Infrastructure;
using EvneZo.Models;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Edits the transport data of a document: loading place, unloading place, vehicle and dates.
    /// The saved addresses and vehicles can be picked from the lists. Transport is the edited
    /// object; the caller reads it when DialogCanceled is false.
    /// </summary>
    public sealed partial class DialogBillingTransportViewModel : BaseDialogViewModel
    {
        [ObservableProperty] private TransportDocument transport;
        [ObservableProperty] private IList<TransportAddressConfig> addresses;
        [ObservableProperty] private TransportAddressConfig selectedAddress;
        [ObservableProperty] private IList<TransportVehicle> vehicles;
        [ObservableProperty] private TransportVehicle selectedVehicle;
        [ObservableProperty] private string message;

        public void Init(TransportDocument transport)
        {
            Transport = transport ?? new TransportDocument { CargoDate = DateTime.Now.AddMinutes(10) };
            Addresses = DatabaseRepository.GetTransportAddresses()?.ToList() ?? new List<TransportAddressConfig>();
            Vehicles = DatabaseRepository.GetTransportVehicles()?.ToList() ?? new List<TransportVehicle>();
            if (string.IsNullOrWhiteSpace(Transport.VehicleID))
            {
                Transport.VehicleID = Addresses.FirstOrDefault(a => a.IsFavorite)?.Vehicle?.VehicleID;
                if (string.IsNullOrWhiteSpace(Transport.VehicleID))
                    InitLastVehicleAsync().SafeFireAndForget();
            }
            // Closing the window without confirming counts as a cancel.
            DialogCanceled = true;
        }

        private async Task InitLastVehicleAsync()
        {
            var vehicleId = await DatabaseRepository.GetLastBillingTransportVehicleIDAsync();
            if (string.IsNullOrWhiteSpace(Transport.VehicleID))
                Transport.VehicleID = vehicleId;
        }

        /// <summary>
        /// A saved address becomes the loading place, and its vehicle (if any) the vehicle.
        /// </summary>
        partial void OnSelectedAddressChanged(TransportAddressConfig value)
        {
            if (value?.ShipAddress == null)
                return;
            var a = value.ShipAddress;
            Transport.ShipFromAddress = new Address
            {
                BuildingNumber = a.BuildingNumber,
                FloorNumber = a.FloorNumber,
                DetailAddress = a.DetailAddress,
                CountryId = a.CountryId,
                StreetName = a.StreetName,
                ZipCode = a.ZipCode,
                FullAddress = a.FullAddress ?? DatabaseRepository.AddressFullGet(a, true)
            };
            if (!string.IsNullOrWhiteSpace(value.Vehicle?.VehicleID))
                Transport.VehicleID = value.Vehicle.VehicleID;
        }

        partial void OnSelectedVehicleChanged(TransportVehicle value)
        {
            if (value != null)
                Transport.VehicleID = value.VehicleID;
        }

        /// <summary>
        /// Returns the first broken rule, or null: both places are required, loading may not start
        /// before now, and unloading may not come before loading.
        /// </summary>
        public string Validate(DateTime now)
        {
            if (Transport.ShipFromAddress == null)
                return "Indique o local de carga";
            if (Transport.ShipToAddress == null)
                return "Indique o local de descarga";
            if (Transport.CargoDate < now)
                return "A data de início do transporte não pode ser anterior à data atual";
            if (Transport.DischargeDate.HasValue && Transport.DischargeDate.Value < Transport.CargoDate)
                return "A data de descarga não pode ser anterior à data de carga";
            return null;
        }

        protected override Task OnSaveDialogAsync()
        {
            Message = Validate(DateTime.Now);
            if (Message != null)
                return Task.CompletedTask;
            Transport.VehicleID = Transport.VehicleID?.Trim();
            return base.OnSaveDialogAsync();
        }
    }
}
