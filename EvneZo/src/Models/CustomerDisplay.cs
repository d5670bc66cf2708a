/*
 * Holds the serial customer display's settings and texts, and builds the centred text that
 * ExternalDevicesCOM sends to the device. Message takes priority over the two configured lines.
 * When Message is empty, CenterMessage joins the two lines with ';', which the writer later splits
 * back into fixed-width rows. Most settings go through the base SetProperty, while Message is a
 * plain auto-property.
 */
using System;

namespace EvneZo.Models
{
    public sealed class CustomerDisplay : SerialDevice
    {
        int maxColumns;
        string cleanOutput;
        string name;
        string customerDisplayMessageLine1;
        string customerDisplayMessageLine2;

        public string Name
        {
            get { return this.name; }
            set { this.SetProperty(ref name, value, nameof(Name)); }
        }

        public int MaxColumns
        {
            get { return this.maxColumns; }
            set { this.SetProperty(ref maxColumns, value, nameof(MaxColumns)); }
        }

        public string CleanOutput
        {
            get { return this.cleanOutput; }
            set { this.SetProperty(ref cleanOutput, value, nameof(CleanOutput)); }
        }

        public string CustomerDisplayMessageLine1
        {
            get { return this.customerDisplayMessageLine1; }
            set { this.SetProperty(ref customerDisplayMessageLine1, value, nameof(CustomerDisplayMessageLine1)); }
        }

        public string CustomerDisplayMessageLine2
        {
            get { return this.customerDisplayMessageLine2; }
            set { this.SetProperty(ref customerDisplayMessageLine2, value, nameof(CustomerDisplayMessageLine2)); }
        }

        public string Message { get; set; }

        /// <summary>
        /// Centres text by padding on the left only, with (MaxColumns - length) / 2 spaces. For
        /// example, with MaxColumns 20, "Hi" becomes 11 characters: 9 spaces, then the text. Text
        /// that is already at least MaxColumns long gives a width no larger than its own length, so
        /// PadLeft returns it unchanged. An empty Message and Line1 give an empty string.
        /// </summary>
        public string CenterMessage()
        {
            if (!string.IsNullOrEmpty(Message))
            {
                return Message.PadLeft(Message.Length + ((MaxColumns - Message.Length) / 2));
            }
            else if (!string.IsNullOrEmpty(CustomerDisplayMessageLine1))
            {
                // Line2 is added after ';' only when it is non-empty. An empty Line2 gives a
                // single unsplit line.
                return CustomerDisplayMessageLine1.PadLeft(CustomerDisplayMessageLine1.Length + ((MaxColumns - CustomerDisplayMessageLine1.Length) / 2)) + (string.IsNullOrEmpty(CustomerDisplayMessageLine2) ? string.Empty : (";" + CustomerDisplayMessageLine2.PadLeft(CustomerDisplayMessageLine2.Length + ((MaxColumns - CustomerDisplayMessageLine2.Length) / 2))));
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Lists the serial settings inherited from SerialDevice on one line and the three texts on
        /// a second line.
        /// </summary>
        public override string ToString() => string.Format("Port: {0}, Parity: {1}, StopBits: {2}, BaudRate: {3}, DataBits: {4}, CleanOutput: {5}, MaxColumns: {6}", PortName, Parity, StopBits, BaudRate, DataBits, CleanOutput, MaxColumns) + Environment.NewLine + $"Line1: {CustomerDisplayMessageLine1}, Line2: {CustomerDisplayMessageLine2}, Message: {Message}";
    }
}
