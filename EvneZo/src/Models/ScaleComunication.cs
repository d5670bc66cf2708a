/*
 * Builds request frames for several serial scale protocols and parses their fixed-layout replies
 * into decimal weights. Each protocol pairs a Weight parser with a WeightStatus check of sign,
 * separators and terminators. The parsers return zero or read non-digits as zero instead of
 * failing, so callers should check status before trusting a weight. The price helpers turn a price
 * into digits, and the digits into a frame closed by an XOR byte and CR LF.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using System.Text;

namespace EvneZo.Models
{
    public static class ScaleComunication
    {
        const byte CR = 0x0d;
        const byte LF = 0x0a;
        const byte SOH = 0x01;
        const byte STX = 0x2a;
        const byte ETX = 0x03;
        const byte EOX = 0x04;
        const byte MINUS = 0x2d;
        const byte PLUS = 0x2b;
        const byte DOT = 0x2e;
        const byte ZERO = 0x30;
        const byte ONE = 0x31;
        const byte TWO = 0x32;
        const byte THREE = 0x33;
        const byte FOUR = 0x34;
        const byte FIVE = 0x35;
        const byte SIX = 0x36;
        const byte SEVEN = 0x37;
        const byte EIGHT = 0x38;
        const byte NINE = 0x39;
        const byte S = 0x53;

        public static byte[] Delta()
        {
            //D CR LF $44 D CR LF
            return new byte[] { 0x44, 0x0d, 0x0a };
        }

        /// <summary>
        /// The price is cut or left-padded with '0' to exactly five characters: "12" becomes
        /// "00012", and "1234567" becomes "12345". The XOR starts at 0x01 and folds in the five
        /// price bytes only, not the two leading bytes.
        /// </summary>
        public static byte[] Tisa(string price = "00001")
        {
            if (price.Length > 5)
            {
                price = price.Substring(0, 5);
            }

            if (price.Length < 5)
            {
                price = price.PadLeft(5, '0');
            }

            //Preco de calculo de um produto
            //9 8 D D D D D XOR CR LF $39 38 D D D D D XOR 13 10

            byte[] bytes = new byte[10];
            //9
            bytes[0] = NINE;
            //8
            bytes[1] = EIGHT;
            //DDDDD
            byte xor = 0x01;
            for (int i = 0; i < price.Length; i++)
            {
                byte b = System.Convert.ToByte(price[i]);
                xor ^= b;
                bytes[i + 2] = b;
            }
            //XOR
            bytes[7] = xor;
            //0d
            bytes[8] = 0x0d;
            //0a
            bytes[9] = 0x0a;

            // ToArray returns a new array copied from the span.
            var s = new Span<byte>(bytes);
            return s.ToArray();
        }

        /// <summary>
        /// Expects exactly 10 bytes: sign, three integer digits, a separator, three decimal digits,
        /// CR, LF. For "+012.345" followed by CR LF, this gives 0*100 + 1*10 + 2 = 12, plus 345 /
        /// 1000 = 0.345, so 12.345. A leading '-' negates the result. Any other length returns
        /// zero.
        /// </summary>
        public static decimal DeltaWeight(byte[] result)
        {
            if (result == null || result.Length != 10)
            {
                return decimal.Zero;
            }

            int sign = 1;//0x2b positivo, 0x2d negativo
            if (result[0] == MINUS)
            {
                sign = -1;
            }

            decimal part1 = (decimal)(GetInt(result[1]) * 100 + GetInt(result[2]) * 10 + GetInt(result[3]));
            decimal part2 = (decimal)((GetInt(result[5]) * 100 + GetInt(result[6]) * 10 + GetInt(result[7])) / 1000m);

            decimal netWeight = part1 + part2;

            return netWeight * sign;
        }

        /// <summary>
        /// Checks only the sign byte, the separator at index 4 and the terminators. Digits are not
        /// validated.
        /// </summary>
        public static bool DeltaWeightStatus(byte[] result)
        {
            if (result == null || result.Length != 10)
            {
                return false;
            }

            if (result[0] != PLUS && result[0] != MINUS)
            {
                return false;//sinal incorrecto
            }
            else if (result[4] != DOT)
            {
                return false;//ponto decimal
            }
            else if (result[8] != CR || result[9] != LF)
            {
                return false;//terminators
            }

            return true;
        }

        /// <summary>
        /// Reads two integer digits at indexes 3 and 4 and three decimals at 5 to 7. For digits
        /// '0','2','5','0','0', this gives 2 + 0.5 = 2.5. Replies shorter than 18 bytes give zero.
        /// </summary>
        public static decimal TisaWeight(byte[] result)
        {
            if (result == null || result.Length < 18)
            {
                return decimal.Zero;
            }

            decimal unitValues = (decimal)(GetInt(result[3]) * 10 + GetInt(result[4]));
            decimal decimalValues = (decimal)(GetInt(result[5]) / 10m + GetInt(result[6]) / 100m + GetInt(result[7]) / 1000m);

            return unitValues + decimalValues;
        }

        /// <summary>
        /// Index 2 must equal the ZERO constant, and indexes 16 and 17 must be CR LF. Other bytes
        /// are not checked.
        /// </summary>
        public static bool TisaWeightStatus(byte[] result)
        {
            //50 BSV BS1 ZERO S UNS D D D D D D D D CR LF

            if (result == null || result.Length < 18)
            {
                return false;
            }
            else if (result[2] != ZERO)
            {
                return false;
            }
            else if (result[16] != CR || result[17] != LF)
            {
                return false;//terminators
            }

            return true;
        }

        /// <summary>
        /// Parses the six characters at indexes 4 to 9 with invariant culture, so '.' is the
        /// decimal point. An unparseable value yields zero. The data needs at least 10 bytes, or
        /// GetString throws.
        /// </summary>
        public static decimal ZA182Weight(byte[] data)
        {
            decimal.TryParse(Encoding.UTF8.GetString(data, 4, 6), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out decimal NetWeight);
            return NetWeight;
        }

        /// <summary>
        /// Requires at least 15 bytes with the framing bytes at indexes 0, 1, 13 and 14, and the
        /// status byte at index 2 equal to S.
        /// </summary>
        public static bool ZA182WeightStatus(byte[] data)
        {
            if (data.Length < 15 || data[0] != SOH || data[1] != STX || data[13] != ETX || data[14] != EOX)
            {
                return false;//terminators
            }
            else if (data[2] != S)
            {
                return false;//"S" = estavel, "Q" = instavel, "I" = sobrecarga, "V" = erro peso negativo
            }
            return true;
        }

        /// <summary>
        /// Builds the same frame as Tisa, written as decimal text: 57 and 56 are the values of NINE
        /// and EIGHT, and 13 10 are CR and LF. The price is neither padded nor cut, so the frame
        /// length follows the price length.
        /// </summary>
        public static byte[] Tisa3(string price)
        {
            int xor = 0x01;
            string s = "57 56";
            for (int i = 0; i < price.Length; i++)
            {
                byte b = System.Convert.ToByte(price[i]);
                s += " " + b.ToString();
                xor ^= b;
            }
            s += " " + xor.ToString() + " 13 10";

            return ConvertSequence(s);
        }

        /// <summary>
        /// Formats with two decimals in the current culture, then strips both separators. For
        /// example, 12.5 gives "12.50", then "1250", then with length 5, "01250". Thousands
        /// separators are removed too, so 1234.5 gives "123450".
        /// </summary>
        public static string ConvertToString(decimal price, int length) => price.ToString("N2").Replace(".", "").Replace(",", "").PadLeft(length, '0');

        /// <summary>
        /// Expects single-space separated values from 0 to 255. Double spaces, empty input or
        /// larger values make byte.Parse throw.
        /// </summary>
        public static byte[] ConvertSequence(string rawSequence)
        {
            var values = rawSequence.Split(' ');
            byte[] bytes = new byte[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                bytes[i] = byte.Parse(values[i]);
            }
            return bytes;
        }

        /// <summary>
        /// Null or empty input returns 0, the same value as folding no elements.
        /// </summary>
        public static int CalculateXOR(int[] values)
        {
            if (values == null || values.Length == 0)
            {
                return 0;
            }

            int xor = 0;

            foreach (var item in values)
            {
                xor ^= item;
            }

            return xor;
        }

        public static byte CalculateXOR(byte[] values)
        {
            if (values == null || values.Length == 0)
            {
                return 0;
            }

            byte xor = 0;

            foreach (var item in values)
            {
                xor ^= item;
            }

            return xor;
        }

        /// <summary>
        /// Maps the ASCII digits '1' to '9' to 1 to 9. Every other byte, including '0' and
        /// non-digits, gives 0, so the weight parsers never throw on malformed digits.
        /// </summary>
        static int GetInt(byte b)
        {
            switch (b)
            {
                case 0x31:
                    return 1;
                case 0x32:
                    return 2;
                case 0x33:
                    return 3;
                case 0x34:
                    return 4;
                case 0x35:
                    return 5;
                case 0x36:
                    return 6;
                case 0x37:
                    return 7;
                case 0x38:
                    return 8;
                case 0x39:
                    return 9;
                default:
                    return 0;
            }
        }
    }
}
