/*
 * Holds one label report configuration: its identity, device key and type, a display name, six
 * print flags and five free string fields. The display name and the flags are assigned through
 * SetProperty from the NotifyPropertyChanged base. The other properties are plain auto-properties
 * that store their values directly.
 */
using EvneZo.Extensions;
using EvneZo.MVVM;

namespace EvneZo.Models
{
    public sealed class LabelReportSettings : NotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the properties below. Assign through the properties rather than these
        /// fields, because only the setters call SetProperty.
        /// </summary>
        private string displayname;
        private bool printCode;
        private bool printUnitPrice;
        private bool printName;
        private bool printProductName;
        private bool printMainBarCode;
        private bool printMainBarCodeText;

        public int Id { get; set; }

        public int DeviceId { get; set; }

        public LabelReportSettingsType TypeId { get; set; }

        /// <summary>
        /// This is the same pattern as the flag properties. The block body adds no logic beyond the
        /// SetProperty call.
        /// </summary>
        public string DisplayName { get => displayname;
            set
            {
                SetProperty(ref displayname, value);
            }
        }

        public bool PrintCode
        {
            get => printCode;
            set => SetProperty(ref printCode, value);
        }

        public bool PrintUnitPrice
        {
            get => printUnitPrice;
            set => SetProperty(ref printUnitPrice, value);
        }

        public bool PrintName
        {
            get => printName;
            set => SetProperty(ref printName, value);
        }

        public bool PrintProductName
        {
            get => printProductName;
            set => SetProperty(ref printProductName, value);
        }

        public bool PrintMainBarCode
        {
            get => printMainBarCode;
            set => SetProperty(ref printMainBarCode, value);
        }

        public bool PrintMainBarCodeText
        {
            get => printMainBarCodeText;
            set => SetProperty(ref printMainBarCodeText, value);
        }

        /// <summary>
        /// These five strings are plain auto-properties, so assigning them does not pass through
        /// SetProperty, unlike the flags above.
        /// </summary>
        public string Data_atual { get; set; }
        public string Hora_atual { get; set; }

        public string Data { get; set; }
        public string Lote { get; set; }
        public string Peso { get; set; }
    }
}
