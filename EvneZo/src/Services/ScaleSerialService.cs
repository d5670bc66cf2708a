/*
 * Reads weights from a scale on a serial port, for the TISA, DELTA and ZA182 protocols. OpenScale
 * applies the port settings, opens the port and attaches Scale_DataReceived. ReadFromScale writes
 * a request frame built by ScaleComunication for the TISA and DELTA protocols. Incoming bytes
 * collect in a shared buffer until the protocol's status check accepts them. The parsed weight is
 * then passed to WeightReceived and the buffer is cleared. The other interface members do no I/O
 * and return completed tasks with fixed values.
 */
using EvneZo.Interfaces;
using EvneZo.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Threading.Tasks;

namespace EvneZo.Services
{
    public class ScaleSerialService : IWeightScaleService
    {
        /// <summary>
        /// Replaced on every OpenScale call, and any previous open port is closed first.
        /// </summary>
        private SerialPort scalePort;
        private Scale scale;

        /// <summary>
        /// Holds bytes across DataReceived events, because a frame can arrive in pieces. It is
        /// cleared only after a full frame is recognised, and it is kept when the port is reopened.
        /// </summary>
        private List<byte> dataBuffer;

        public ILoggerService LogService { get; set; }
        /// <summary>
        /// Derived from the port, so it becomes false after CloseScale or when Open has thrown.
        /// </summary>
        public bool IsScaleOpen => scalePort?.IsOpen ?? false;
        public Action<decimal> WeightReceived { get; set; }
        public int LabelerInches { get; set; }
        public int PrinterInches { get; set; }

        public void OpenScale(Scale s)
        {
            scale = s;

            if (scalePort != null && scalePort.IsOpen)
            {
                scalePort.Close();
            }

            scalePort = new SerialPort(scale.PortName);

            if (dataBuffer == null)
            {
                dataBuffer = new List<byte>();
            }

            try
            {
                // A value of 0 or less leaves the SerialPort default in place. The Parity and
                // StopBits strings apply only when Enum.TryParse recognises them.
                if (scale.BaudRate > 0)
                {
                    scalePort.BaudRate = scale.BaudRate;
                }
                if (scale.DataBits > 0)
                {
                    scalePort.DataBits = scale.DataBits;
                }
                if (Enum.TryParse(scale.Parity, out Parity parity))
                {
                    scalePort.Parity = parity;
                }
                if (Enum.TryParse(scale.StopBits, out StopBits stopBits))
                {
                    scalePort.StopBits = stopBits;
                }

                if (!scalePort.IsOpen)
                {
                    scalePort.Open();
                }

                Log(scalePort);

                // The handler is attached only after Open succeeds. If Open throws, the port
                // exists but stays closed and the error is only logged.
                scalePort.DataReceived += Scale_DataReceived;
            }
            catch (Exception ex)
            {
                Log(ex.Message);
            }
        }

        public void CloseScale()
        {
            if (scalePort != null && scalePort.IsOpen)
            {
                scalePort.Close();
            }
        }

        public void ReadFromScale(decimal price)
        {
            try
            {
                // Reopens with the settings from the last OpenScale call, so OpenScale must have
                // run at least once.
                if (scalePort == null || !scalePort.IsOpen)
                {
                    OpenScale(scale);
                }

                byte[] data = scale.ComunitationProtocol switch
                {
                    ScaleProtocol.TISA => ScaleComunication.Tisa((price * new decimal(100)).ToString("N0", CultureInfo.InvariantCulture)),
                    ScaleProtocol.DELTA => ScaleComunication.Delta(),
                    _ => null,
                };

                Log(data);

                // For other protocols, such as ZA182, data is null and nothing is written. Frames
                // the scale sends on its own are still handled by Scale_DataReceived.
                if (data != null && scalePort.IsOpen)
                {
                    scalePort.Write(data, 0, data.Length);
                }
            }
            catch (Exception ex)
            {
                Log(ex.Message);
            }
        }

        /// <summary>
        /// Runs on the serial port's event thread, so WeightReceived handlers are called on that
        /// thread.
        /// </summary>
        private void Scale_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            int bytes = scalePort.BytesToRead;
            byte[] data = new byte[bytes];

            int readedBytes = scalePort.Read(data, 0, bytes);

            // Nothing was read, so the buffer is left as it is.
            if (readedBytes == 0)
            {
                return;
            }

            Log(data);

            dataBuffer.AddRange(data);
            // The whole accumulated buffer is checked, not just this chunk, so a frame split over
            // several events is recognised once its last byte arrives.
            byte[] dataArray = dataBuffer.ToArray();

            // When the status check rejects the bytes, they stay in the buffer and are checked
            // again together with the next chunk.
            if (scale.ComunitationProtocol == ScaleProtocol.DELTA)
            {
                if (ScaleComunication.DeltaWeightStatus(dataArray))
                {
                    Log(dataArray);

                    decimal delta = ScaleComunication.DeltaWeight(dataArray);
                    WeightReceived?.Invoke(delta);
                    dataBuffer.Clear();
                }
            }
            else if (scale.ComunitationProtocol == ScaleProtocol.TISA)
            {
                if (ScaleComunication.TisaWeightStatus(dataArray))
                {
                    Log(dataArray);

                    decimal tisa = ScaleComunication.TisaWeight(dataArray);
                    WeightReceived?.Invoke(tisa);
                    dataBuffer.Clear();
                }
            }
            else if (scale.ComunitationProtocol == ScaleProtocol.ZA182)
            {
                if (ScaleComunication.ZA182WeightStatus(dataArray))
                {
                    Log(dataArray);

                    decimal za182 = ScaleComunication.ZA182Weight(dataArray);
                    WeightReceived?.Invoke(za182);
                    dataBuffer.Clear();
                }
            }
        }

        private void Log(byte[] data)
        {
            if (LogService != null)
            {
                string dataLog = string.Empty;

                // Writes each byte as a decimal number followed by a space. For example, {2, 48}
                // gives "2 48 ". The text is built only when a logger is set.
                foreach (byte b in data)
                {
                    dataLog += Convert.ToInt32(b).ToString() + " ";
                }

                Log("Scale data");
                Log(dataLog);
            }
        }

        private void Log(SerialPort port)
        {
            if (LogService != null)
            {
                Log("Port settings");
                Log(string.Format("PortName: {0}, BaudRate: {1}, DataBits: {2}, Parity: {3}, StopBits: {4}"
                    , port.PortName, port.BaudRate, port.DataBits, port.Parity, port.StopBits));
                Log(string.Format("IsOpen: {0}", port.IsOpen));
            }
        }

        private void Log(string data)
        {
            LogService?.LogInfo(data);
        }

        /// <summary>
        /// From here on, the members do no I/O and complete immediately with fixed values. Weight
        /// reaches callers only through ReadFromScale and WeightReceived.
        /// </summary>
        public Task SendTare(int tare)
        {
            return Task.CompletedTask;
        }

        public Task RemoveTare()
        {
            return Task.CompletedTask;
        }

        public Task FixTare()
        {
            return Task.CompletedTask;
        }

        public Task<bool> GetFixTare()
        {
            return Task.FromResult(false);
        }

        public Task TarePlate()
        {
            return Task.CompletedTask;
        }

        public Task ZeroScale()
        {
            return Task.CompletedTask;
        }

        public Task<double> GetTare()
        {
            return Task.FromResult(0.0);
        }

        public Task<decimal> GetWeight()
        {
            return Task.FromResult(decimal.Zero);
        }

        public Task<decimal> GetLiveWeight()
        {
            return Task.FromResult(decimal.Zero);
        }

        public Task<bool> GetStable()
        {
            return Task.FromResult(false);
        }

        public Task WeightType()
        {
            return Task.CompletedTask;
        }

        public Task UnitType()
        {
            return Task.CompletedTask;
        }

        public Task SendWordUnit(string code)
        {
            return Task.CompletedTask;
        }

        public Task SendQuantity(int quantity)
        {
            return Task.CompletedTask;
        }

        public Task<ScaleWeightData> GetWeightData()
        {
            return Task.FromResult(new ScaleWeightData());
        }

        public Task<string> GetWeightUnit()
        {
            return Task.FromResult(string.Empty);
        }

        public Task<string> GetCurrency()
        {
            return Task.FromResult(string.Empty);
        }

        public Task<int> GetCurrencyDecimals()
        {
            // Returns a fixed 3, unlike the other numeric stubs, which return 0.
            return Task.FromResult(3);
        }

        public Task SendPrice(decimal price)
        {
            return Task.CompletedTask;
        }

        public Task SendItemName(string name)
        {
            return Task.CompletedTask;
        }

        public Task<decimal> GetAmount()
        {
            return Task.FromResult(decimal.Zero);
        }

        public Task<decimal> GetPrice()
        {
            return Task.FromResult(decimal.Zero);
        }

        public Task SendItem(decimal price, int tare, ScaleFlagPrice flagPrice, string name)
        {
            return Task.CompletedTask;
        }

        public Task PrintBmpPrinter(string filename)
        {
            return Task.CompletedTask;
        }

        public Task FeedPrinter(int milimeters = 300)
        {
            return Task.CompletedTask;
        }

        public Task FeedPrinterStop()
        {
            return Task.CompletedTask;
        }

        public Task PrinterCutPaper()
        {
            return Task.CompletedTask;
        }

        public Task<int> GetInchesPrinter()
        {
            return Task.FromResult(0);
        }

        public Task PrintBmpLabeler(string filename)
        {
            return Task.CompletedTask;
        }

        public Task FeedLabeler(int milimiters = 300)
        {
            return Task.CompletedTask;
        }

        public Task FeedLabelerStop()
        {
            return Task.CompletedTask;
        }

        public Task<int> GetInchesLabeler()
        {
            return Task.FromResult(0);
        }

        public Task OpenCashdrawer()
        {
            return Task.CompletedTask;
        }

        public Task<CashDrawerState> GetCashdrawerState()
        {
            // Reports INVALID, the same value the network scale returns when a request fails.
            return Task.FromResult(CashDrawerState.INVALID);
        }

        public Task LockMessage(string message)
        {
            return Task.CompletedTask;
        }

        public Task UnlockMessage()
        {
            return Task.CompletedTask;
        }

        public Task HideWeightWindow()
        {
            return Task.CompletedTask;
        }

        public Task ShowWindowActions()
        {
            return Task.CompletedTask;
        }

        public Task GetScaleName()
        {
            return Task.CompletedTask;
        }
    }
}
