/*
 * Serial port settings with change-notifying setters: port name, baud rate, data bits, and parity
 * and stop bits held as text. A static helper turns a space-separated list of decimal numbers into
 * bytes. Equality uses Id only.
 */
using EvneZo.MVVM;

namespace EvneZo.Models
{
    public class SerialDevice : NotifyPropertyChanged
    {
        private string stopBits;
        private string parity;
        private int dataBits;
        private int baudRate;
        private string portName;

        public int Id { get; set; }

        public string PortName
        {
            get => portName;
            set => SetProperty(ref portName, value);
        }

        public int BaudRate
        {
            get => baudRate;
            set => SetProperty(ref baudRate, value);
        }

        public int DataBits
        {
            get => dataBits;
            set => SetProperty(ref dataBits, value);
        }

        public string Parity
        {
            get => parity;
            set => SetProperty(ref parity, value);
        }

        public string StopBits
        {
            get => stopBits;
            set => SetProperty(ref stopBits, value);
        }

        public static byte[] ConvertSequence(string rawSequence)
        {
            return ConvertSequence(rawSequence, null);
        }

        /// <summary>
        /// Null or empty input returns defaultSequence unchanged, which the one-argument overload
        /// passes as null. Otherwise "27 64" becomes { 27, 64 }.
        /// </summary>
        public static byte[] ConvertSequence(string rawSequence, byte[] defaultSequence)
        {
            if (string.IsNullOrEmpty(rawSequence))
            {
                return defaultSequence;
            }
            else
            {
                // Splitting on a single space means a double or trailing space yields an empty
                // token, which byte.Parse rejects with FormatException.
                var rawSequences = rawSequence.Split(' ');

                byte[] result = new byte[rawSequences.Length];

                for (int i = 0; i < rawSequences.Length; i++)
                {
                    // Each token is parsed as a decimal number, so "256" throws OverflowException
                    // and a hex token such as "1B" throws FormatException.
                    result[i] = byte.Parse(rawSequences[i]);
                }

                return result;
            }
        }

        public override bool Equals(object obj)
        {
            // The class is not sealed, so a subclass instance with the same Id also compares
            // equal; GetHashCode uses the same Id to stay consistent.
            if (obj == null || !(obj is SerialDevice))
                return false;

            SerialDevice device = obj as SerialDevice;
            return device.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

    }
}
