/*
 * Drives a cash machine over a TCP socket with text commands, as an ICoinerMachine. Init opens the
 * socket and sends the initialize command, AcceptPayment sends a charge for an amount in cents,
 * and Close sends the close command and then shuts the socket. Each command goes through
 * SendMessage, which creates the shared cancellation source and runs the blocking send-and-poll on
 * the thread pool; replies are judged by their prefix. Calls must not overlap, because they share
 * one socket and one cancellation source field.
 */
using EvneZo.Interfaces;
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace EvneZo.Services.CoinerMachine
{
    public class Cashlogy : ICoinerMachine
    {
        //String constants for the commands accepted by the machine
        public const string INITIALIZE = "#I#";
        public const string CLOSE = "#E#";
        public const string BACK_OFFICE = "#G#";
        public const string CHARGING = "#C#";
        /// <summary>
        /// Replies are matched against these prefixes case-insensitively, and a reply that matches
        /// none counts as failure.
        /// </summary>
        public const string OK = "#0:";
        public const string ERROR = "#ER:";
        public const string WARNING = "#WR:";

        public string IP { get; set; }
        public int Port { get; set; }


        private Socket workingSocket;
        private CancellationTokenSource cancellationTokenSource;

        /// <summary>
        /// Gets or sets the cancel timeout in milliseconds.
        /// </summary>
        public int CancelTaskAfter { get; set; } = 3000;

        /// <summary>
        /// The timeouts are set after Connect, so they govern later Send and Receive calls but not
        /// the connection attempt. Any exception leaves the socket null and returns false.
        /// </summary>
        private bool OpenSocket()
        {
            try
            {
                workingSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                workingSocket.Connect(IP, Port);
                workingSocket.ReceiveTimeout = CancelTaskAfter;
                workingSocket.SendTimeout = CancelTaskAfter;

                return workingSocket.Connected;
            }
            catch
            {
                workingSocket = null;
            }

            return false;
        }

        private void CloseSocket()
        {
            workingSocket?.Close();
        }

        /// <summary>
        /// A missing or dropped socket yields an empty string, which every caller treats as
        /// failure.
        /// </summary>
        private string SendMessageToDevice(string message)
        {
            if (workingSocket == null || !workingSocket.Connected)
            {
                return string.Empty;
            }

            workingSocket.Send(Encoding.Default.GetBytes(message));

            // This waits, polling every millisecond, until the device starts replying, the
            // connection drops or the call's timeout cancels it.
            var token = cancellationTokenSource.Token;
            while (workingSocket.Connected && workingSocket.Available == 0 && !token.IsCancellationRequested)
            {
                Thread.Sleep(1);
            }

            if (workingSocket == null || !workingSocket.Connected || workingSocket.Available == 0)
            {
                return string.Empty;
            }

            // Only the bytes available at this moment are read, in a single Receive call.
            var messageBuffer = new byte[workingSocket.Available];
            workingSocket.Receive(messageBuffer);

            return Encoding.Default.GetString(messageBuffer);
        }

        private async Task<string> SendMessage(string message, bool untilReply = false)
        {
            cancellationTokenSource = new CancellationTokenSource();
            // A charge waits for the machine's own reply (paid, or WARNING once it gives up), as
            // the customer is still inserting cash; only the other commands stop after the timeout.
            cancellationTokenSource.CancelAfter(untilReply ? Timeout.Infinite : this.CancelTaskAfter);

            try
            {
                // The token stops the task only if it fires before the task starts; after that,
                // the polling loop in SendMessageToDevice reads the same token to stop waiting.
                return await Task.Run(() => this.SendMessageToDevice(message), cancellationTokenSource.Token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                return string.Empty;
            }
            finally
            {
                cancellationTokenSource.Dispose();
            }
        }

        /// <summary>
        /// Initializes the machine.
        /// </summary>
        public async Task<bool> Init()
        {
            if (!this.OpenSocket())
            {
                return false;
            }

            var result = await SendMessage(INITIALIZE).ConfigureAwait(false);

            if(string.IsNullOrWhiteSpace(result))
            {
                return false;
            }

            if (result.StartsWith(ERROR, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // Unlike Close, Init needs an explicit OK reply; a warning or any other reply returns
            // false and leaves the socket open.
            if (result.StartsWith(OK, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Closes the machine.
        /// </summary>
        public async Task<bool> Close()
        {
            // Close needs a socket opened by Init; without one the reply is empty and nothing is
            // closed.
            var result = await SendMessage(CLOSE).ConfigureAwait(false);

            if (string.IsNullOrWhiteSpace(result))
            {
                return false;
            }

            if (result.StartsWith(ERROR, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // Any non-blank reply that is not an error counts as closed, even without the OK
            // prefix; after a blank or error reply the socket stays open.
            this.CloseSocket();

            return true;
        }        

        /// <summary>
        /// Receive money from the machine.
        /// </summary>
        /// <param name="value">Value to receive</param>
        public async Task<bool> AcceptPayment(decimal value)
        {
            // For example, 12.5 becomes 1250.0 and is sent as "1250", giving
            // #C#1#1#1250#0#0#0#0#0#1#0#0#; the F0 format rounds away any fraction of a cent.
            var valueInCents = value * 100;
            var cents = valueInCents.ToString("F0", System.Globalization.CultureInfo.InvariantCulture);
            var message = CHARGING + "#1#1#" + cents + "#0#0#0#0#0#1#0#0#";
            var result = await SendMessage(message, untilReply: true).ConfigureAwait(false);

            if (result.StartsWith(ERROR, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (result.StartsWith(WARNING, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (result.StartsWith(OK, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }
    }

}
