using System;
using System.IO;
using System.Reflection;

namespace Bramero.Tools.Settings
{
    /// <summary>
    /// Settings kept in the file "&lt;name&gt;.&lt;extension&gt;" beside the program, one "Key=Value" line per
    /// public field of the derived class (and of this class: the SQL Server logon). Lines starting
    /// with '#' and unknown keys are skipped; fields not in the file keep their defaults.
    /// </summary>
    public class ConfigSettingsDatabase
    {
        public string SQLServerName;
        public string SQLDatabase;
        public string SQLUsername;
        public string SQLPassword;

        private readonly string pFileName;

        public ConfigSettingsDatabase(string name, string extension)
        {
            pFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + "." + extension);
        }

        public void Load()
        {
            foreach (string line in File.ReadAllLines(pFileName))
            {
                int eq = line.IndexOf('=');
                if (line.TrimStart().StartsWith("#") || eq < 1) continue;
                FieldInfo f = GetType().GetField(line.Substring(0, eq).Trim(), BindingFlags.Public | BindingFlags.Instance);
                if (f != null)
                    f.SetValue(this, Convert.ChangeType(line.Substring(eq + 1).Trim(), f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        public string GetDecodePasswordSQL()
        {
            return SQLPassword;
        }

        public string ConnectionStringSQL
        {
            get
            {
                return "Data Source=" + SQLServerName + ";Initial Catalog=" + SQLDatabase +
                       ";User ID=" + SQLUsername + ";Password=" + GetDecodePasswordSQL() + ";";
            }
        }
    }
}
