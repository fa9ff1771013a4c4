using System;
using System.Collections.Generic;

namespace Bramero.Tools.CommandLine
{
    /// <summary>
    /// A command line of the form "polecenie;k=v;k=v". Each part with '=' is a sub-parameter
    /// (name before the first '=', case ignored); a part without '=' (the command) is not one.
    /// </summary>
    public partial class Parameter
    {
        private readonly Dictionary<string, string> pSubParameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Parameter(string vParameter)
        {
            foreach (string vPart in vParameter.Split(';'))
            {
                int eq = vPart.IndexOf('=');
                if (eq > 0)
                    pSubParameters[vPart.Substring(0, eq).Trim()] = vPart.Substring(eq + 1);
            }
        }

        /// <summary>
        /// The value after "name="; a name not on the line throws.
        /// </summary>
        public string GetSubParameterValue(string vName)
        {
            string vValue;
            if (!pSubParameters.TryGetValue(vName, out vValue))
                throw new ArgumentException("Brak parametru " + vName);
            return vValue;
        }
    }
}
