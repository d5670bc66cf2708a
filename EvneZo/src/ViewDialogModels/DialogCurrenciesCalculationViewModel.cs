/*
 * Converts an entered amount by dividing it by an exchange rate, and shows the result as a number
 * and as currency text. The change hooks for the rate and the input both run one recompute step,
 * and Init sets the second currency and the rate.
 */
using System;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    public sealed partial class DialogCurrenciesCalculationViewModel : BaseDialogViewModel
    {
        [ObservableProperty] private string secondCurrency;
        [ObservableProperty] private decimal exchangeRate;
        [ObservableProperty] private decimal valueToConvert;
        [ObservableProperty] private string totalCurrency;
        
        public void Init(decimal exchangeRate, string secondCurrency)
        {
            SecondCurrency = secondCurrency;
            ExchangeRate = exchangeRate;
        }
        
        public decimal Total { get; set; }

        private void UpdateTotal()
        {
            // Dividing by a zero rate would throw DivideByZeroException, so both outputs are
            // cleared instead.
            if (ExchangeRate == decimal.Zero)
            {
                Total = decimal.Zero;
                TotalCurrency = String.Empty;
                return;
            }

            // For example, 100 at rate 4 gives 25.
            Total = ValueToConvert / ExchangeRate;
            // The "C" format uses the current culture's currency symbol, not SecondCurrency.
            TotalCurrency = Total.ToString("C", CultureInfo.CurrentCulture);
        }
        
        partial void OnExchangeRateChanged(decimal value)
        {
            UpdateTotal();
        }

        partial void OnValueToConvertChanged(decimal value)
        {
            UpdateTotal();
        }
    }
}
