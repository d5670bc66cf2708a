using System;
using System.Globalization;
using System.Threading.Tasks;
using EvneZo.Models;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Adds a manual points movement (a credit or, with negative points, a debit) to a loyalty card
    /// holder. The balance is taken from the stored holder, so the movement and the holder's
    /// points are saved together and the given holder shows the new balance.
    /// </summary>
    public sealed class DialogCustomerLoyaltyMovementViewModel : BaseDialogViewModel
    {
        private decimal points;
        private string description;
        private string message;

        public LoyaltyCustomer Customer { get; private set; }

        public decimal Points { get => points; set => SetProperty(ref points, value); }
        public string Description { get => description; set => SetProperty(ref description, value); }
        public string Message { get => message; set => SetProperty(ref message, value); }

        public void Init(LoyaltyCustomer customer)
        {
            Customer = customer;
            Points = 0;
            Description = null;
            Message = null;
        }

        /// <summary>
        /// Returns the first broken rule, or null: points other than zero, a description, and a
        /// debit no larger than the balance.
        /// </summary>
        public static string Validate(decimal balance, decimal points, string description)
        {
            if (points == 0)
                return "Indique os pontos do movimento";
            if (string.IsNullOrWhiteSpace(description))
                return "Indique a descrição do movimento";
            if (balance + points < 0)
                return $"O cliente só tem {balance.ToString(CultureInfo.CurrentCulture)} pontos";
            return null;
        }

        protected override async Task OnSaveDialogAsync()
        {
            // The holder is read again so the balance is the stored one and the object saved (the
            // repository encrypts it in place) is not the one the page shows.
            var stored = await DatabaseRepository.DecryptLoyaltyCustomer(Customer.Id, Customer.DeviceId);
            if (stored == null)
            {
                Message = "O cliente não existe";
                return;
            }

            var options = await Task.Run(DatabaseRepository.GetLoyaltyOptions);
            var roundedPoints = Math.Round(Points, options?.RoundPointDecimals ?? 0, MidpointRounding.AwayFromZero);
            Message = Validate(stored.TotalPoints, roundedPoints, Description);
            if (Message != null)
                return;

            var movement = new LoyaltyMovement
            {
                CustomerId = stored.Id,
                CustomerDeviceId = stored.DeviceId,
                DateOfMovement = DateTime.Now,
                Description = Description.Trim(),
                Points = roundedPoints,
                Total = roundedPoints,
                Balance = stored.TotalPoints + roundedPoints
            };
            stored.TotalPoints = movement.Balance;
            await Task.Run(() =>
            {
                DatabaseRepository.SaveMovementLoyalty(movement);
                DatabaseRepository.SaveCustomerLoyalty(stored);
            });

            var format = "N" + (options?.RoundPointDecimals ?? 0);
            Customer.TotalPoints = movement.Balance;
            Customer.TotalPointsString = movement.Balance.ToString(format, CultureInfo.CurrentCulture);
            Customer.PointsLastMovementString = movement.Points.ToString(format, CultureInfo.CurrentCulture);
            await base.OnSaveDialogAsync();
        }
    }
}
