/*
 * Writes text to a serial customer display and clears it, on background workers that share one
 * static SerialPort. Each public call hands the CustomerDisplay to a worker. The worker takes
 * portLock, opens the port if needed with the display's settings, sends the clear sequence and
 * then the bytes. A text containing ';' is sent as fixed-width rows. Any exception during a write
 * closes the port and is swallowed, so the next call reopens it.
 */
using EvneZo.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using System.Text;

namespace EvneZo.Models
{
    public sealed class ExternalDevicesCOM
    {
        /// <summary>
        /// Created and opened lazily by InitCustomerDisplay. While it stays open, it keeps the
        /// settings of the display that opened it, so another display's settings apply only after
        /// the port has closed.
        /// </summary>
        static SerialPort spCustomerDisplay;
        // One write at a time: the background workers share the one port, which a write may open or close.
        static readonly object portLock = new object();

        const byte ESC = 11;
        const byte AT = 64;
        const byte CLEAR = 12;
        const byte TOP_LEFT = 13;

        public static ILoggerService LogService;

        /// <summary>
        /// The worker reads display.Message, not the message argument, so the text must be stored
        /// on the display before the worker starts.
        /// </summary>
        public static void DisplayWriteToCustomerDisplay(CustomerDisplay display, string message)
        {
            display.Message = message;

            using (var bw = new BackgroundWorker())
            {
                bw.DoWork += BwWriteToCustomerDisplay_DoWork;
                bw.RunWorkerAsync(display);
            }
        }

        public static void DisplayCleanCustomerDisplay(CustomerDisplay display)
        {
            using (var bw = new BackgroundWorker())
            {
                bw.DoWork += BwCleanCustomerDisplay_DoWork;
                bw.RunWorkerAsync(display);
            }
        }

        /// <summary>
        /// Clearing Message makes CenterMessage fall back to the two configured lines. If both
        /// lines are empty, the result is empty and the worker returns without touching the port.
        /// </summary>
        public static void DisplayShowDefaultMessage(CustomerDisplay display)
        {
            display.Message = string.Empty;
            DisplayWriteToCustomerDisplay(display, display.CenterMessage());
        }

        static void BwWriteToCustomerDisplay_DoWork(object sender, DoWorkEventArgs e)
        {
            CustomerDisplay display = e.Argument as CustomerDisplay;

            if (display != null)
            {
                // Returning before the lock means an empty text neither opens nor clears the
                // display.
                if (string.IsNullOrEmpty(display.Message))
                    return;

                lock (portLock)
                {
                    try
                    {
                        InitCustomerDisplay(display);

                        CleanDisplay();

                        if (display.Message.Contains(';'))
                        {
                            //split message in both lines
                            var allBytes = new List<byte>();
                            // RemoveEmptyEntries drops blank rows, so ";abc" sends only one row.
                            // Each row is cut or right-padded to exactly MaxColumns characters:
                            // with MaxColumns 20, "Total 5.00" becomes 20 bytes, and rows follow
                            // each other with no separator.
                            var split = display.Message.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (var item in split)
                            {
                                allBytes.AddRange(System.Text.Encoding.ASCII.GetBytes(item.Substring(0, Math.Min(item.Length, display.MaxColumns)).PadRight(display.MaxColumns)));
                            }

                            spCustomerDisplay.Write(allBytes.ToArray(), 0, allBytes.ToArray().Length);
                        }
                        else
                        {
                            var bytes = System.Text.Encoding.ASCII.GetBytes(display.Message);
                            spCustomerDisplay.Write(bytes, 0, bytes.Length);
                        }
                    }
                    catch
                    {
                        // Closing after any failure makes the port read as not open next time, so
                        // InitCustomerDisplay builds a fresh SerialPort.
                        spCustomerDisplay?.Close();
                    }
                }
            }
        }

        static void BwCleanCustomerDisplay_DoWork(object sender, DoWorkEventArgs e)
        {
            CustomerDisplay display = e.Argument as CustomerDisplay;

            if (display != null)
            {
                lock (portLock)
                {
                    try
                    {
                        InitCustomerDisplay(display);

                        CleanDisplay();
                    }
                    catch
                    {
                        spCustomerDisplay?.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Sends three commands as separate writes, in this order. Every caller runs it after
        /// InitCustomerDisplay, so the port has been created by then.
        /// </summary>
        static void CleanDisplay()
        {
            spCustomerDisplay.Write(new byte[] { ESC, AT }, 0, 2);
            spCustomerDisplay.Write(new byte[] { CLEAR }, 0, 1);
            spCustomerDisplay.Write(new byte[] { TOP_LEFT }, 0, 1);
        }

        /// <summary>
        /// Settings apply only when a new port is built. A BaudRate or DataBits of zero or less,
        /// and Parity or StopBits strings that Enum.TryParse rejects, leave the SerialPort defaults
        /// in place.
        /// </summary>
        static void InitCustomerDisplay(CustomerDisplay display)
        {
            if (spCustomerDisplay == null || !spCustomerDisplay.IsOpen)
            {
                spCustomerDisplay = new SerialPort(display.PortName);

                if (display.BaudRate > 0)
                {
                    spCustomerDisplay.BaudRate = display.BaudRate;
                }
                if (display.DataBits > 0)
                {
                    spCustomerDisplay.DataBits = display.DataBits;
                }
                if (Enum.TryParse<Parity>(display.Parity, out Parity par))
                {
                    spCustomerDisplay.Parity = par;
                }
                if (Enum.TryParse<StopBits>(display.StopBits, out StopBits stb))
                {
                    spCustomerDisplay.StopBits = stb;
                }

                if (!spCustomerDisplay.IsOpen)
                    spCustomerDisplay.Open();
            }
        }
    }
}
