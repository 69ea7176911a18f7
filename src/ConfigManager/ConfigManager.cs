using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace CPDev.ConfigManager
{
    /// <summary>
    /// Settings read from a text file of "key=value" lines; lines starting with '#' are comments.
    /// A key that is absent, or whose value does not parse, gives the caller's default.
    /// </summary>
    public class ConfigManager
    {
        /// <summary>
        /// Fixed names of the file formats.
        /// </summary>
        public static class ROM
        {
            /// <summary>
            /// Root element of .dcp descriptions and VM specification files.
            /// </summary>
            public const string gCPDevRootConst = "CPDEV";
        }

        /// <summary>
        /// The user's settings, CPSim/user.cfg in the user's application data folder.
        /// </summary>
        public static ConfigManager DefaultUsr = new ConfigManager(Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CPSim", "user.cfg"));

        private Dictionary<string, string> values = new Dictionary<string, string>();

        public ConfigManager(string fileName)
        {
            if (!File.Exists(fileName))
                return;
            foreach (string line in File.ReadAllLines(fileName))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && !line.TrimStart().StartsWith("#"))
                    values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }

        public string ReadConfigString(string key, string defaultValue)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public int ReadConfigInt(string key, int defaultValue)
        {
            int value;
            return int.TryParse(ReadConfigString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public double ReadConfigDouble(string key, double defaultValue)
        {
            double value;
            return double.TryParse(ReadConfigString(key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }
    }
}
