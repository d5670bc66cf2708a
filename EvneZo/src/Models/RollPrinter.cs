/*
 * Configuration model for a receipt roll printer. It covers fonts, column widths, image placement,
 * raw byte sequences for initialisation, cut and cash drawer, and the flags that select text, raw
 * or image output over USB, serial, Bluetooth or LAN. Most properties are set through the base
 * SetProperty. The computed widths MaxDesc and MaxDescTitle are recalculated on every read from
 * NumColumns and the column maxima. GetDescription combines the output mode, connection flags and
 * system name into a display label. Serial settings come from SerialDevice.
 */
using EvneZo.MVVM;
using System;
using System.Linq;

namespace EvneZo.Models
{
    public sealed class RollPrinter : SerialDevice
    {
        string font;
        string name;
        bool doOpenCashDrawer;
        bool doCutPaper;
        bool printBarcodeImage;
        /// <summary>
        /// Defaults give a 40-column layout with quantity and unit columns of 6 and a tax column of
        /// 3. These are the inputs to the computed description widths below.
        /// </summary>
        int fontSize = 10;
        int numColumns = 40;
        int maxQt = 6;
        int maxTax = 3;
        int maxUnit = 6;
        int imageWidth = 200;
        int imageHeight = 100;
        int imagePositionX = 5;
        int imagePositionY = 5;
        /// <summary>
        /// Byte sequences are stored as space-separated decimal values. This is the same text form
        /// that ScaleComunication.ConvertSequence parses.
        /// </summary>
        string cutSequence = "29 86 0";
        string initialSequence = "27 64";
        string finalSequence = "27 100 5";
        int waitMillisecondsBeforeCut;
        int numberEmptyLinesBeforeCut;
        string caracterEmptyLines;
        PrinterLanguage printerLanguage;
        string openCashDrawer;
        bool printText;
        bool printRawInput;
        bool printPosUSB;
        bool printPosBluetooth;
        bool printPosSerial;
        bool printPosLan;
        string posPrinterBluetoothPin;
        string posPrinterBluetoothAddress;
        string posPrinterLanAddress;
        int posPrinterLanPort;
        string printerConfigName;
        string usbVID;
        string usbPID;

        /// <summary>
        /// True from 36 columns up, so the default 40 columns counts as wide.
        /// </summary>
        public bool Is80 => NumColumns >= 36;

        public string Name
        {
            get { return this.name; }
            set { this.SetProperty(ref name, value, nameof(Name)); }
        }

        public string Font
        {
            get { return this.font; }
            set { this.SetProperty(ref font, value, nameof(Font)); }
        }

        public int FontSize
        {
            get { return this.fontSize; }
            set { this.SetProperty(ref fontSize, value, nameof(FontSize)); }
        }

        public int NumColumns
        {
            get { return this.numColumns; }
            set { this.SetProperty(ref numColumns, value, nameof(NumColumns)); }
        }

        public int MaxQt
        {
            get { return this.maxQt; }
            set { this.SetProperty(ref maxQt, value, nameof(MaxQt)); }
        }

        public int MaxTax
        {
            get { return this.maxTax; }
            set { this.SetProperty(ref maxTax, value, nameof(MaxTax)); }
        }

        public int MaxUnit
        {
            get { return this.maxUnit; }
            set { this.SetProperty(ref maxUnit, value, nameof(MaxUnit)); }
        }

        public bool DoOpenCashDrawer
        {
            get { return this.doOpenCashDrawer; }
            set { this.SetProperty(ref doOpenCashDrawer, value, nameof(DoOpenCashDrawer)); }
        }

        public bool DoCutPaper
        {
            get { return this.doCutPaper; }
            set { this.SetProperty(ref doCutPaper, value, nameof(DoCutPaper)); }
        }

        public bool PrintBarcodeImage
        {
            get { return this.printBarcodeImage; }
            set { this.SetProperty(ref printBarcodeImage, value, nameof(PrintBarcodeImage)); }
        }

        /// <summary>
        /// Plain auto-property, unlike the other width inputs, and it defaults to zero. Only
        /// MaxDesc subtracts it.
        /// </summary>
        public int MaxDiscount { get; set; }

        /// <summary>
        /// Width left for the description after the quantity, tax, two unit-sized columns, discount
        /// and 4 more columns. With the defaults: 40 - (6 + 3 + 6 + 6 + 0 + 4) = 15. Large maxima
        /// can make this zero or negative.
        /// </summary>
        public int MaxDesc => NumColumns - (MaxQt + MaxTax + MaxUnit + MaxUnit + MaxDiscount + 4);

        /// <summary>
        /// Same as MaxDesc but without the discount, and with a tax width of at least 3. With
        /// MaxTax 2 and defaults otherwise, this gives 40 - (6 + 3 + 6 + 6 + 4) = 15, while MaxDesc
        /// gives 16.
        /// </summary>
        public int MaxDescTitle => NumColumns - (MaxQt + Math.Max(MaxTax, 3) + MaxUnit + MaxUnit + 4);

        public int ImageWidth
        {
            get { return this.imageWidth; }
            set { this.SetProperty(ref imageWidth, value, nameof(ImageWidth)); }
        }

        public int ImageHeight
        {
            get { return this.imageHeight; }
            set { this.SetProperty(ref imageHeight, value, nameof(ImageHeight)); }
        }

        public int ImagePositionX
        {
            get { return this.imagePositionX; }
            set { this.SetProperty(ref imagePositionX, value, nameof(ImagePositionX)); }
        }

        public int ImagePositionY
        {
            get { return this.imagePositionY; }
            set { this.SetProperty(ref imagePositionY, value, nameof(ImagePositionY)); }
        }

        public string CutSequence
        {
            get { return this.cutSequence; }
            set { this.SetProperty(ref cutSequence, value, nameof(CutSequence)); }
        }

        public string InitialSequence
        {
            get { return this.initialSequence; }
            set { this.SetProperty(ref initialSequence, value, nameof(InitialSequence)); }
        }

        public string FinalSequence
        {
            get { return this.finalSequence; }
            set { this.SetProperty(ref finalSequence, value, nameof(FinalSequence)); }
        }

        public string OpenCashDrawer
        {
            get { return this.openCashDrawer; }
            set { this.SetProperty(ref openCashDrawer, value, nameof(OpenCashDrawer)); }
        }

        public int WaitMillisecondsBeforeCut
        {
            get { return this.waitMillisecondsBeforeCut; }
            set { this.SetProperty(ref waitMillisecondsBeforeCut, value, nameof(WaitMillisecondsBeforeCut)); }
        }

        public int NumberEmptyLinesBeforeCut
        {
            get { return this.numberEmptyLinesBeforeCut; }
            set { this.SetProperty(ref numberEmptyLinesBeforeCut, value, nameof(NumberEmptyLinesBeforeCut)); }
        }

        public string CaracterEmptyLines
        {
            get { return this.caracterEmptyLines; }
            set { this.SetProperty(ref caracterEmptyLines, value, nameof(CaracterEmptyLines)); }
        }

        public PrinterLanguage PrinterLanguage
        {
            get { return this.printerLanguage; }
            set { this.SetProperty(ref printerLanguage, value, nameof(PrinterLanguage)); }
        }

        /// <summary>
        /// PrinterType, PrintValuesSeparatedLine, PrintDevexpressReport and SystemName are plain
        /// auto-properties and do not go through SetProperty.
        /// </summary>
        public PrinterType PrinterType { get; set; }

        public bool PrintValuesSeparatedLine { get; set; }

        public bool PrintText
        {
            get { return this.printText; }
            set { this.SetProperty(ref printText, value, nameof(PrintText)); }
        }

        public bool PrintRawInput
        {
            get { return this.printRawInput; }
            set { this.SetProperty(ref printRawInput, value, nameof(PrintRawInput)); }
        }

        public bool PrintDevexpressReport { get; set; }

        /// <summary>
        /// Connection flags are independent booleans. GetDescription adds a label for each one that
        /// is set, in USB, serial, Bluetooth, LAN order.
        /// </summary>
        public bool PrintPosUSB
        {
            get { return this.printPosUSB; }
            set { this.SetProperty(ref printPosUSB, value, nameof(PrintPosUSB)); }
        }

        public bool PrintPosBluetooth
        {
            get { return this.printPosBluetooth; }
            set { this.SetProperty(ref printPosBluetooth, value, nameof(PrintPosBluetooth)); }
        }

        public bool PrintPosSerial
        {
            get { return this.printPosSerial; }
            set { this.SetProperty(ref printPosSerial, value, nameof(PrintPosSerial)); }
        }

        public bool PrintPosLan
        {
            get { return this.printPosLan; }
            set { this.SetProperty(ref printPosLan, value, nameof(PrintPosLan)); }
        }

        public string PosPrinterBluetoothPin
        {
            get { return this.posPrinterBluetoothPin; }
            set { this.SetProperty(ref posPrinterBluetoothPin, value, nameof(PosPrinterBluetoothPin)); }
        }

        public string PosPrinterBluetoothAddress
        {
            get { return this.posPrinterBluetoothAddress; }
            set { this.SetProperty(ref posPrinterBluetoothAddress, value, nameof(PosPrinterBluetoothAddress)); }
        }

        public string PosPrinterLanAddress
        {
            get { return this.posPrinterLanAddress; }
            set { this.SetProperty(ref posPrinterLanAddress, value, nameof(PosPrinterLanAddress)); }
        }

        public int PosPrinterLanPort
        {
            get { return this.posPrinterLanPort; }
            set { this.SetProperty(ref posPrinterLanPort, value, nameof(PosPrinterLanPort)); }
        }

        public string PrinterConfigName
        {
            get { return this.printerConfigName; }
            set { this.SetProperty(ref printerConfigName, value, nameof(PrinterConfigName)); }
        }

        public string UsbVID
        {
            get { return this.usbVID; }
            set { this.SetProperty(ref usbVID, value, nameof(UsbVID)); }
        }

        public string UsbPID
        {
            get { return this.usbPID; }
            set { this.SetProperty(ref usbPID, value, nameof(UsbPID)); }
        }


        public string SystemName { get; set; }

        public override string ToString() => Name;

        /// <summary>
        /// Builds a user-facing label in Portuguese.
        /// </summary>
        public string GetDescription()
        {
            // With neither raw nor text output enabled, the printer is labelled as an image roll
            // printer, and connection flags and columns are ignored.
            if (!PrintRawInput && !PrintText)
                return "Impressora Rolo Imagem";

            string output = string.Empty;

            if (PrintPosUSB)
                output += "Impressora USB";
            // Only the serial label includes the port settings inherited from SerialDevice.
            if (PrintPosSerial)
                output += $"Impressora SÉRIE: {PortName}, {BaudRate}, {DataBits}, {Parity}, {StopBits}";
            if (PrintPosBluetooth)
                output += "Impressora BLUETOOTH";
            if (PrintPosLan)
                output += "Impressora REDE";

            // Example: USB on, SystemName "POS1", 40 columns, raw input gives "Impressora USB,
            // POS1, 40 colunas, ESC/POS". With no connection flag set, the label starts with ", ".
            if (!string.IsNullOrWhiteSpace(SystemName))
                output += ", " + SystemName;

            output += $", {NumColumns} colunas";

            // Raw input takes precedence, so when both modes are on the label says ESC/POS.
            if (PrintRawInput)
                output += ", ESC/POS";
            else if (PrintText)
                output += ", Texto";

            return output;
        }
    }
}
