using System;
using System.Globalization;
using System.Text;

namespace Bramero.Base.BaseClass
{
    public static partial class Shareds
    {
        /// <summary>Alias of the grid column that carries the conditional-format options of a row.</summary>
        public const string GridColumnOptionsName = "_GRIDCOLUMNOPTIONS";

        /// <summary>The UTF-8 text whose Base64 form is given.</summary>
        public static string Base64Decode(string data)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(data));
        }

        /// <summary>
        /// The value of one option of an AdvOptions text, one "Key=Value" line per option (key case
        /// ignored), converted to T; default(T) when the text or the key is missing.
        /// </summary>
        public static T AdvOptionGet<T>(string advOptions, string key)
        {
            if (advOptions == null) return default(T);
            foreach (string line in advOptions.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return (T)Convert.ChangeType(line.Substring(eq + 1).Trim(), typeof(T), CultureInfo.InvariantCulture);
            }
            return default(T);
        }
    }
}
