// Small replacement for #SNMP (Lextm.SharpSnmpLib), written for this suite with only the members
// Bramero.Messenger.Lib calls: byte strings written as text.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Lextm.SharpSnmpLib
{
    public static class ByteTool
    {
        /// <summary>
        /// Bytes from hex text, e.g. "0A FF 10" or "0aff10" (white space is ignored).
        /// </summary>
        public static byte[] Convert(string description)
        {
            List<byte> result = new List<byte>();
            string digits = string.Concat(description.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
            if (digits.Length % 2 != 0)
                throw new ArgumentException("not a complete byte string", "description");
            for (int i = 0; i < digits.Length; i += 2)
                result.Add(byte.Parse(digits.Substring(i, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            return result.ToArray();
        }

        /// <summary>
        /// Bytes from decimal numbers separated by spaces, e.g. "10 255 16".
        /// </summary>
        public static byte[] ConvertDecimal(string description)
        {
            List<byte> result = new List<byte>();
            foreach (string part in description.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                result.Add(byte.Parse(part, CultureInfo.InvariantCulture));
            return result.ToArray();
        }

        /// <summary>
        /// Hex text of bytes, e.g. "0A FF 10".
        /// </summary>
        internal static string Convert(byte[] buffer)
        {
            return BitConverter.ToString(buffer).Replace('-', ' ');
        }
    }
}
