/*
 * Drives a scale through a local connector program over TCP, using a text protocol of
 * '#'-delimited fields. OpenScale starts the connector process if it is not running, connects the
 * socket and sends the open-devices command. Later commands go through SendMessage, which runs the
 * blocking SendMessageToScale exchange on the thread pool so callers can await it. Replies are
 * split on '#', and a first field of "1" marks success; numeric fields are integers in
 * thousandths, divided by 1000 when read and multiplied by 1000 when sent. A failed status, a
 * timeout or a closed connection yields a neutral value such as 0, false, empty or INVALID.
 * CloseScale sends the close-devices command before the socket is dropped.
 */
using EvneZo.Interfaces;
using EvneZo.Models;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace EvneZo.Services
{
    public class ScaleDibalService : IWeightScaleService
    {
        /// <summary>
        /// Each command is a '#'-delimited string. Upper-case words inside a command, such as TARE,
        /// PRICE, FILE or MESSAGE, are placeholders that the sending method swaps for a value with
        /// string.Replace before the text goes out.
        /// </summary>
        public const string OPEN_DEVICES = "#I#";
        public const string CLOSE_DEVICES = "#C#";
        public const string SEND_TARE = "#TS#TARE#";
        public const string REMOVE_TARE = "#TR#";
        public const string FIX_TARE = "#TF#";
        public const string TARE_PLATE = "#TP#";
        public const string GET_TARE = "#TG#";
        public const string GET_FIX_TARE = "#TT#";
        public const string ZERO_SCALE = "#WZ#";
        public const string GET_WEIGHT = "#WG#";
        public const string GET_LIVE_WEIGHT = "#WL#";
        public const string GET_STABLE = "#WE#";
        public const string WEIGHT_TYPE = "#WW#";
        public const string UNIT_TYPE = "#WU#";
        public const string SEND_WORD_UNIT = "#WS#UNIT#";
        public const string SEND_QUANTITY = "#WQ#QUANTITY#";
        public const string GET_WEIGHT_DATA = "#WD#";
        public const string SEND_PRICE = "#IP#PRICE#";
        public const string SEND_ITEM_NAME = "#IN#NAME#";
        public const string GET_AMOUNT = "#IA#";
        public const string GET_PRICE = "#IG#";
        public const string SEND_ITEM = "#IS#ITEM_TYPE#PRICE#TARE_QUANTITY#HUNDRED_GR_IND#ITEM_NAME#";
        public const string REMOVE_ITEM = "#IR#";
        public const string PRINT_BMP_PRINTER = "#PB#FILE#";
        public const string FEED_PRINTER = "#PF#MILIMETERS#";
        public const string GENERATE_BMP_PRINTER = "#PG#PRINT_NO#PATH_XML#FORMAT_DOC#BMP_FILENAME#TICKET_STATUS#";
        public const string GET_PRINTER_INCHES_MESSAGE = "#PI#";
        public const string PRINTER_PAPER_CUT = "#PC#";
        public const string PRINT_BMP_LABELER = "#LP#FILE#";
        public const string FEED_LABELER = "#LF#MILIMETERS#";
        public const string GENERATE_BMP_LABELER = "#LG#PRINT_NO#PATH_XML#FORMAT_DOC#BMP_FILENAME#";
        public const string GET_LABELER_INCHES_MESSAGE = "#LI#";
        public const string OPEN_CASH_DRAWER = "#CO#";
        public const string GET_CASHDRAWER_STATE = "#CG#";
        public const string LOCK_MESSAGE = "#ML#MESSAGE#";
        public const string UNLOCK_MESSAGE = "#MU#";
        public const string HIDE_WEIGHT_WINDOW = "#MH#";
        public const string SHOW_WINDOW_ACTIONS = "#SW#";
        public const string GET_SCALE_NAME = "#SN#";
        public const string GET_WEIGHT_UNIT = "#SU#";
        public const string GET_CURRENCY = "#SC#";
        public const string GET_CURRENCY_DECIMALS = "#SD#";

        /// <summary>
        /// Set by OpenSocket and reset to null when the connect throws. SendMessageToScale checks
        /// it before every exchange.
        /// </summary>
        private Socket workingSocket;
        /// <summary>
        /// Holds the settings passed to OpenScale. OpenSocket writes its default IP and port back
        /// into this same object, so the defaults stay on the caller's Scale instance.
        /// </summary>
        private Scale scale;
        /// <summary>
        /// Replaced on every SendMessage call. It is not shared between requests.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;

        /// <summary>
        /// Used with RemoveEmptyEntries, so the leading and trailing '#' of a reply give no fields
        /// and the status lands at index 0.
        /// </summary>
        private readonly char[] splitCharacter = new char[] { '#' };
        /// <summary>
        /// Milliseconds. The same value sets the socket send and receive timeouts, the total wait
        /// for one reply, and the cancellation delay in SendMessage.
        /// </summary>
        public int CancelTaskAfter { get; set; } = 3000;

        public int LabelerInches { get; set; }
        public int PrinterInches { get; set; }
        public ILoggerService LogService { get; set; }
        public bool IsScaleOpen { get; private set; }
        public Action<decimal> WeightReceived { get; set; }

        /// <summary>
        /// Starts the local connector process only when no process with that name is already
        /// running. If the executable is missing at the scale's ScaleConnectorPath (or the usual
        /// Windows path), it returns silently and the socket connect that follows is what fails.
        /// </summary>
        private void RunScaleConnector()
        {
            // Starting the connector before OpenSocket runs gives the connect attempt something to
            // reach when the process was not already running.
            LogService?.LogInfo("DIBAL: Start ScaleConnector");

            var processes = Process.GetProcessesByName("ScaleConnector");
            if (processes.Length > 0)
            {
                LogService?.LogInfo("DIBAL: ScaleConnector is opened");
                return;
            }

            // The path comes from the scale passed to OpenScale, so OpenScale must assign the
            // scale field before calling this method.
            string scaleConnector = string.IsNullOrWhiteSpace(scale.ScaleConnectorPath) ? @"C:\SW1100\ScaleConnector\ScaleConnector.exe" : scale.ScaleConnectorPath;

            if (File.Exists(scaleConnector))
            {
                _ = Process.Start(scaleConnector);
            }
        }

        /// <summary>
        /// Blocking request/response. It sends one message, then polls every 1 ms and keeps reading
        /// until the reply ends with '#' or CancelTaskAfter elapses. Returns empty when the socket
        /// is not connected, the scale is closed or nothing arrives in time.
        /// </summary>
        private string SendMessageToScale(string message)
        {
            // IsScaleOpen is part of this check, so OpenScale has to set it to true before the
            // first command can reach the connector.
            if (workingSocket == null || !workingSocket.Connected || !IsScaleOpen)
            {
                LogService?.LogInfo("DIBAL: workingSocket not started: " + message);
                return string.Empty;
            }

            LogService?.LogInfo("DIBAL: SendMessageToScale: " + message);

            // The reply is decoded with the same Encoding.Default below, so both directions use
            // the same code page.
            _ = workingSocket.Send(Encoding.Default.GetBytes(message));

            var received = new MemoryStream();
            // The stopwatch is not restarted between chunks. CancelTaskAfter therefore limits the
            // whole exchange, not each read.
            var stopwatch = Stopwatch.StartNew();
            do
            {
                // This loop ends when data arrives, the connection drops, IsScaleOpen becomes
                // false or CancelTaskAfter elapses.
                while (IsScaleOpen && workingSocket.Connected && workingSocket.Available == 0 && stopwatch.ElapsedMilliseconds < CancelTaskAfter)
                {
                    Thread.Sleep(1);
                }

                if (workingSocket == null || !workingSocket.Connected || !IsScaleOpen)
                {
                    return string.Empty;
                }

                // If the wait ended on the time limit with nothing pending, the loop stops. Any
                // bytes already gathered are still returned below, even when no trailing '#' has
                // arrived, and each caller's parsing decides what to make of them.
                if (workingSocket.Available == 0)
                {
                    break;
                }

                // The buffer is sized to exactly what is pending, so each Receive takes one chunk.
                // For example, "#1#12" followed later by "50#" takes two passes: the first chunk
                // ends in '2', so the loop waits again until the final '#'.
                byte[] buffer = new byte[workingSocket.Available];
                int read = workingSocket.Receive(buffer);
                received.Write(buffer, 0, read);
            }
            while (received.Length == 0 || received.GetBuffer()[received.Length - 1] != (byte)'#');

            return Encoding.Default.GetString(received.ToArray());
        }

        private Task<string> SendMessage(string message)
        {
            // The token only stops the task from starting once the delay has passed. After the
            // task is running, the stopwatch inside SendMessageToScale limits how long it lasts.
            cancellationTokenSource = new CancellationTokenSource();
            cancellationTokenSource.CancelAfter(CancelTaskAfter);

            try
            {
                // The task is returned without being awaited, so the caller controls when to block
                // or continue.
                return Task.Run(() => SendMessageToScale(message), cancellationTokenSource.Token);
            }
            catch (OperationCanceledException ex)
            {
                LogService?.LogException(ex);
                return Task.FromResult(string.Empty);
            }
            catch (Exception ex)
            {
                LogService?.LogException(ex);
                return Task.FromResult(string.Empty);
            }
            finally
            {
                cancellationTokenSource.Dispose();
            }
        }

        /// <summary>
        /// Returns whether the TCP connect succeeded. On any exception the error is logged, the
        /// socket field is cleared and the method returns false.
        /// </summary>
        private bool OpenSocket()
        {
            try
            {
                // An empty IP defaults to the local machine, where RunScaleConnector starts the
                // connector.
                if (string.IsNullOrWhiteSpace(scale.IP))
                {
                    scale.IP = "127.0.0.1";
                }

                if (scale.Port == 0)
                {
                    scale.Port = 9090;
                }

                workingSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                workingSocket.Connect(scale.IP, scale.Port);
                // The timeouts are set after Connect, so they apply to Send and Receive but not to
                // the connect itself.
                workingSocket.ReceiveTimeout = CancelTaskAfter;
                workingSocket.SendTimeout = CancelTaskAfter;

                return workingSocket.Connected;
            }
            catch (Exception ex)
            {
                LogService?.LogException(ex);
                workingSocket = null;
            }

            return false;
        }

        private void CloseSocket()
        {
            workingSocket?.Close();
        }

        /// <summary>
        /// A second call while the scale is open returns at once, and the new Scale argument is
        /// ignored.
        /// </summary>
        public void OpenScale(Scale s)
        {
            if (IsScaleOpen) return;

            scale = s;
            RunScaleConnector();

            // If the connect fails, IsScaleOpen stays false and every later command returns its
            // neutral value without touching the network.
            IsScaleOpen = OpenSocket();

            if (!IsScaleOpen)
            {
                LogService?.LogInfo("DIBAL: Could not open Socket");
                return;
            }

            // Blocks the calling thread until the open-devices reply arrives or CancelTaskAfter
            // runs out. The reply itself is not checked.
            SendMessage(OPEN_DEVICES).Wait(CancellationToken.None);
        }

        public void CloseScale()
        {
            // The order matters. The close command must go out while the socket is connected and
            // IsScaleOpen is still true, because SendMessageToScale sends nothing otherwise. When
            // the scale was never opened, the call returns empty and CloseSocket tolerates a null
            // socket.
            SendMessageToScale(CLOSE_DEVICES);
            CloseSocket();

            IsScaleOpen = false;
        }

        public Task SendTare(int tare)
        {
            // The tare is written as a whole number with no group separators. For example, 250
            // gives "#TS#250#".
            return SendMessage(SEND_TARE.Replace("TARE", tare.ToString("0", CultureInfo.InvariantCulture)));
        }

        public Task RemoveTare()
        {
            return SendMessage(REMOVE_TARE);
        }

        public Task FixTare()
        {
            return SendMessage(FIX_TARE);
        }

        /// <summary>
        /// Returns true only when the status is "1" and the second field is "1". Any other value,
        /// such as "#1#0#" or a reply with no second field, gives false.
        /// </summary>
        public async Task<bool> GetFixTare()
        {
            var content = (await SendMessage(GET_FIX_TARE).ConfigureAwait(false))
                .Split(splitCharacter, StringSplitOptions.RemoveEmptyEntries);

            if (content.Length > 1 && "1".Equals(content[0], StringComparison.OrdinalIgnoreCase))
            {
                return "1".Equals(content[1], StringComparison.OrdinalIgnoreCase) ? true : "0".Equals(content[1], StringComparison.OrdinalIgnoreCase) ? false : false;
            }

            return false;
        }

        public Task TarePlate()
        {
            return SendMessage(TARE_PLATE);
        }

        public Task ZeroScale()
        {
            return SendMessage(ZERO_SCALE);
        }

        public async Task<double> GetTare()
        {
            var content = (await SendMessage(GET_TARE).ConfigureAwait(false))
                .Split(splitCharacter, StringSplitOptions.RemoveEmptyEntries);

            if (content.Length > 1 && "1".Equals(content[0], StringComparison.OrdinalIgnoreCase) &&
                int.TryParse(content[1], out int tare))
            {
                // The connector sends thousandths, so "#1#500#" gives 0.5. Unlike the weight
                // methods, this one returns a double.
                return tare / 1000.0;
            }

            return 0;
        }

        public async Task<decimal> GetWeight()
        {
            var content = (await SendMessage(GET_WEIGHT).ConfigureAwait(false))
                .Split(splitCharacter, StringSplitOptions.RemoveEmptyEntries);

            if (content.Length > 1 && "1".Equals(content[0], StringComparison.OrdinalIgnoreCase) &&
                int.TryParse(content[1], out int weight))
            {
                // For example, "#1#1250#" splits to ["1", "1250"] and gives 1.250. A failed status
                // or a non-integer field gives zero.
                return new decimal(weight) / new decimal(1000);
            }

            return decimal.Zero;
        }

        public async Task<decimal> GetLiveWeight()
        {
            // This is parsed the same way as GetWeight and differs only in the command sent.
            var content = (await SendMessage(GET_LIVE_WEIGHT).ConfigureAwait(false))
                .Split(splitCharacter, StringSplitOptions.RemoveEmptyEntries);

            if (content.Length > 1 && "1".Equals(content[0], StringComparison.OrdinalIgnoreCase) &&
                int.TryParse(content[1], out int weight))
            {
                return new decimal(weight) / new decimal(1000);
            }

            return decimal.Zero;
        }

        public async Task<bool> GetStable()
        {
            var content = (await SendMessage(GET_STABLE).ConfigureAwait(false))
                .Split(splitCharacter, StringSplitOptions.RemoveEmptyEntries);

            if (content.Length > 1 && "1".Equals(content[0], StringComparison.OrdinalIgnoreCase))
            {
                // This has the same rule as GetFixTare: only "#1#1#" gives true.
                return "1".Equals(content[1], StringComparison.OrdinalIgnoreCase) ? true : "0".Equals(content[1], StringComparison.OrdinalIgnoreCase) ? false : false;
            }

            return false;
        }

        public Task WeightType()
        {
            return SendMessage(WEIGHT_TYPE);
        }

        public Task UnitType()
        {
            return SendMessage(UNIT_TYPE);
        }

        public Task SendWordUnit(string code)
        {
            // The code is inserted as given, with no formatting or escaping.
            return SendMessage(SEND_WORD_UNIT.Replace("UNIT", code));
        }

        public Task SendQuantity(int quantity)
        {
            return SendMessage(SEND_QUANTITY.Replace("QUANTITY", quantity.ToString("0", CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Expects the fields in the order status, weight, stable flag, tare. For example,
        /// "#1#1250#1#100#" gives Weight 1.25, Stable true and Tare 0.1. With a failed status, the
        /// object keeps its default values.
        /// </summary>
        public async Task<ScaleWeightData> GetWeightData()
        {
            var content = (await SendMessage(GET_WEIGHT_DATA).ConfigureAwait(false))
                .Split(splitCharacter, StringSplitOptions.RemoveEmptyEntries);

            var result = new ScaleWeightData();

            if (content.Length > 1 && "1".Equals(content[0], StringComparison.OrdinalIgnoreCase))
            {
                if (int.TryParse(content[1], out int weight))
                {
                    result.Weight = new decimal(weight) / new decimal(1000);
                }

                result.Stable = "1".Equals(content[2], StringComparison.OrdinalIgnoreCase);

                if (int.TryParse(content[3], out int tare))
                {
                    result.Tare = tare / 1000.0;
                }
            }

            return result;
        }

        public async Task<string> GetWeightUnit()
        {
            var content = (await SendMessage(GET_WEIGHT_UNIT).ConfigureAwait(false))
                .Split(splitCharacter, StringSplitOptions.RemoveEmptyEntries);

            // The second field is returned as raw text. A failed status or a missing field gives
            // an empty string.
            return content.Length > 1 && "1".Equals(content[0], StringComparison.OrdinalIgnoreCase) ? content[1]
                : string.Empty;
        }

        public async Task<string> GetCurrency()
        {
            var content = (await SendMessage(GET_CURRENCY).ConfigureAwait(false))
                .Split(splitCharacter, StringSplitOptions.RemoveEmptyEntries);

            return content.Length > 1 && "1".Equals(content[0], StringComparison.OrdinalIgnoreCase) ? content[1]
                : string.Empty;
        }

        /// <summary>
        /// Returns the parsed integer as it stands, with no scaling. Failure gives 0.
        /// </summary>
        public async Task<int> GetCurrencyDecimals()
        {
            var content = (await SendMessage(GET_CURRENCY_DECIMALS).ConfigureAwait(false))
                .Split(splitCharacter, StringSplitOptions.RemoveEmptyEntries);

            if (content.Length > 1 && "1".Equals(content[0], StringComparison.OrdinalIgnoreCase) &&
                int.TryParse(content[1], out int decimals))
            {
                return decimals;
            }

            return 0;
        }

        /// <summary>
        /// Asks the connector for the weight and hands it to WeightReceived, as the serial scale
        /// does when its frame arrives; the price is not sent.
        /// </summary>
        public void ReadFromScale(decimal price)
        {
            // The continuation runs only when GetWeight finishes normally, and it runs on a
            // thread-pool thread, so handlers must not assume the caller's thread. A faulted or
            // cancelled read raises nothing.
            _ = GetWeight().ContinueWith(t => WeightReceived?.Invoke(t.Result), TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        public Task SendPrice(decimal price)
        {
            // Converts to thousandths and rounds to a whole number. For example, 12.50 becomes
            // "12500", so the message is "#IP#12500#".
            var s = (price * new decimal(1000)).ToString("0", CultureInfo.InvariantCulture);
            return SendMessage(SEND_PRICE.Replace("PRICE", s));
        }

        public Task SendItemName(string name)
        {
            return SendMessage(SEND_ITEM_NAME.Replace("NAME", name));
        }

        /// <summary>
        /// Parsed like GetWeight, the amount is an integer in thousandths divided by 1000.
        /// </summary>
        public async Task<decimal> GetAmount()
        {
            var content = (await SendMessage(GET_AMOUNT).ConfigureAwait(false))
                .Split(splitCharacter, StringSplitOptions.RemoveEmptyEntries);

            if (content.Length > 1 && "1".Equals(content[0], StringComparison.OrdinalIgnoreCase) &&
                int.TryParse(content[1], out int weight))
            {
                return new decimal(weight) / new decimal(1000);
            }

            return decimal.Zero;
        }

        public async Task<decimal> GetPrice()
        {
            var content = (await SendMessage(GET_PRICE).ConfigureAwait(false))
                .Split(splitCharacter, StringSplitOptions.RemoveEmptyEntries);

            if (content.Length > 1 && "1".Equals(content[0], StringComparison.OrdinalIgnoreCase) &&
                int.TryParse(content[1], out int weight))
            {
                return new decimal(weight) / new decimal(1000);
            }

            return decimal.Zero;
        }

        public async Task SendItem(decimal price, int tare, ScaleFlagPrice flagPrice, string name)
        {
            // Each Replace writes back the '#' on both sides of the field it fills. This lets the
            // next pattern still find its leading '#'; for example, "#IS#W#PRICE#..." still
            // contains "#PRICE#".
            var s = SEND_ITEM.Replace("#ITEM_TYPE#", "#W#");
            // Formatted like SendPrice, as an integer in thousandths, e.g. 12.50 * 1000 -> "12500".
            s = s.Replace("#PRICE#", $"#{(price * new decimal(1000)).ToString("0", CultureInfo.InvariantCulture)}#");
            s = s.Replace("#TARE_QUANTITY#", $"#{tare}#");
            // Enum.ToString sends the member name of the flag, or its number when the value
            // matches no named member.
            s = s.Replace("#HUNDRED_GR_IND#", $"#{flagPrice.ToString()}#");
            s = s.Replace("#ITEM_NAME#", $"#{name}#");

            // The reply is discarded, so the returned task only signals that the exchange has
            // ended.
            _ = await SendMessage(s).ConfigureAwait(false);
        }

        public Task PrintBmpPrinter(string filename)
        {
            // The file must exist on this machine. If it does not, no message is sent and an
            // already completed task is returned.
            if (string.IsNullOrWhiteSpace(filename) || !File.Exists(filename))
            {
                return Task.CompletedTask;
            }

            return SendMessage(PRINT_BMP_PRINTER.Replace("FILE", filename));
        }

        public Task FeedPrinter(int milimeters = 300)
        {
            // Defaults to 300. FeedPrinterStop sends the same command with 0.
            return SendMessage(FEED_PRINTER.Replace("#MILIMETERS#", $"#{milimeters}#"));
        }

        public Task FeedPrinterStop()
        {
            return SendMessage(FEED_PRINTER.Replace("#MILIMETERS#", "#0#"));
        }

        public Task PrinterCutPaper()
        {
            return SendMessage(PRINTER_PAPER_CUT);
        }

        public async Task<int> GetInchesPrinter()
        {
            int inches = 0;
            // Unlike the other parsers, this split keeps empty entries. "#1#3#" becomes ["", "1",
            // "3", ""], so the status is at index 1 and the value at index 2. A failed TryParse
            // leaves inches at 0.
            var content = (await SendMessage(GET_PRINTER_INCHES_MESSAGE).ConfigureAwait(false)).Split(new char[] { '#' });

            if (content.Length > 2 && "1".Equals(content[1], StringComparison.OrdinalIgnoreCase))
            {
                _ = int.TryParse(content[2], out inches);
            }

            return inches;
        }

        public Task PrintBmpLabeler(string filename)
        {
            // This has the same rule as PrintBmpPrinter: a missing file sends nothing.
            if (string.IsNullOrWhiteSpace(filename) || !File.Exists(filename))
            {
                return Task.CompletedTask;
            }

            return SendMessage(PRINT_BMP_LABELER.Replace("FILE", filename));
        }

        public Task FeedLabeler(int milimiters = 300)
        {
            return SendMessage(FEED_LABELER.Replace("#MILIMETERS#", $"#{milimiters}#"));
        }

        public Task FeedLabelerStop()
        {
            return SendMessage(FEED_LABELER.Replace("#MILIMETERS#", "#0#"));
        }

        public async Task<int> GetInchesLabeler()
        {
            int inches = 0;
            // This uses the same index layout as GetInchesPrinter, because empty entries are kept.
            var content = (await SendMessage(GET_LABELER_INCHES_MESSAGE).ConfigureAwait(false)).Split(new char[] { '#' });

            if (content.Length > 2 && "1".Equals(content[1], StringComparison.OrdinalIgnoreCase))
            {
                _ = int.TryParse(content[2], out inches);
            }

            return inches;
        }

        public Task OpenCashdrawer()
        {
            return SendMessage(OPEN_CASH_DRAWER);
        }

        public async Task<CashDrawerState> GetCashdrawerState()
        {
            var content = (await SendMessage(GET_CASHDRAWER_STATE).ConfigureAwait(false))
                .Split(splitCharacter, StringSplitOptions.RemoveEmptyEntries);

            if (content.Length > 1 && "1".Equals(content[0], StringComparison.OrdinalIgnoreCase) &&
                Enum.TryParse(content[1], out CashDrawerState state))
            {
                return state;
            }

            return CashDrawerState.INVALID;
        }

        public Task LockMessage(string message)
        {
            // The message text is inserted as given between the '#' delimiters.
            return SendMessage(LOCK_MESSAGE.Replace("MESSAGE", message));
        }

        public Task UnlockMessage()
        {
            return SendMessage(UNLOCK_MESSAGE);
        }

        public Task HideWeightWindow()
        {
            return SendMessage(HIDE_WEIGHT_WINDOW);
        }

        public Task ShowWindowActions()
        {
            return SendMessage(SHOW_WINDOW_ACTIONS);
        }

        /// <summary>
        /// The reply is not parsed, so callers receive only a completed task.
        /// </summary>
        public Task GetScaleName()
        {
            return SendMessage(GET_SCALE_NAME);
        }
    }
}
