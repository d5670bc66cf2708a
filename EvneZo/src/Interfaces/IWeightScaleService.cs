/*
 * Declares one service for a weighing scale and its attached printer, labeler, cash drawer and
 * display. OpenScale takes a Scale configuration, CloseScale ends the session, and IsScaleOpen
 * exposes the connection state. Callers assign WeightReceived, an Action taking a decimal. Device
 * commands are Tasks grouped by device, and the two Inches properties sit beside the
 * GetInchesPrinter and GetInchesLabeler queries.
 */
using System;
using System.Threading.Tasks;
using EvneZo.Models;
using EvneZo.ViewModels;

namespace EvneZo.Interfaces
{
    public interface IWeightScaleService
    {
      
        ILoggerService LogService { get; set; }
        bool IsScaleOpen { get;}
        Action<decimal> WeightReceived { get; set; }
        void OpenScale(Scale s);
        void ReadFromScale(decimal price);
        void CloseScale();
        int LabelerInches { get; set; }
        int PrinterInches { get; set; }

        #region scale

        Task SendTare(int tare);
        Task RemoveTare();
        Task FixTare();
        Task<bool> GetFixTare();
        Task TarePlate();
        Task ZeroScale();
        /// <summary>
        /// Tare comes back as a double, while SendTare and SendItem pass it as an int, so callers
        /// convert between the two.
        /// </summary>
        Task<double> GetTare();
        Task<decimal> GetWeight();
        Task<decimal> GetLiveWeight();
        Task<bool> GetStable();

        Task WeightType();
        Task UnitType();
        Task SendWordUnit(string code);
        Task SendQuantity(int quantity);
        Task<ScaleWeightData> GetWeightData();
        Task<string> GetWeightUnit();
        Task<string> GetCurrency();
        Task<int> GetCurrencyDecimals();
        Task SendPrice(decimal price);
        Task SendItemName(string name);
        Task<decimal> GetAmount();
        Task<decimal> GetPrice();
        /// <summary>
        /// Sends price, tare, price basis and name in one call. ScaleFlagPrice chooses per kilogram
        /// or per 100 grams.
        /// </summary>
        Task SendItem(decimal price, int tare, ScaleFlagPrice flagPrice, string name);

        #endregion

        #region printer

        /// <param name="filename">Só o nome do ficheiro, não inclui a diretoria</param>
        Task PrintBmpPrinter(string filename);
        /// <summary>
        /// The feed length defaults to 300 when omitted. FeedPrinterStop is the separate call that
        /// halts it.
        /// </summary>
        Task FeedPrinter(int milimeters = 300);
        Task FeedPrinterStop();
        Task PrinterCutPaper();
        Task<int> GetInchesPrinter();
        #endregion

        #region labeler

        /// <param name="filename">Só o nome do ficheiro, não inclui a diretoria</param>
        Task PrintBmpLabeler(string filename);
        Task FeedLabeler(int milimiters = 300);
        Task FeedLabelerStop();
        Task<int> GetInchesLabeler();
        #endregion

        #region Cashdrawer

        Task OpenCashdrawer();
        Task<CashDrawerState> GetCashdrawerState();

        #endregion

        #region display
        Task LockMessage(string message);
        Task UnlockMessage();
        Task HideWeightWindow();
        Task ShowWindowActions();

        Task GetScaleName();

        #endregion
    }
}
