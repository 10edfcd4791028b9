using System.Collections.Generic;
using System.IO;
using System.Text;

namespace IDComponent.AppResource
{
    /// <summary>
    /// The product's named values: file, folder and program names, server addresses, web pages
    /// and layout switches. They come from ResourceDictionary.txt beside IDComponent.dll, one
    /// "key=value" a line, in sections [*] (every application) and [1] to [4] (one application
    /// id, winning over [*]).
    /// </summary>
    public class ResourceDictionary
    {
        /// <summary>The data file, beside this library.</summary>
        public const string DataFileName = "ResourceDictionary.txt";

        /// <summary>The application id used until <see cref="LoadResources"/> is called.</summary>
        private const int DefaultAppId = 4;

        private static readonly ResourceDictionary resources = new ResourceDictionary();

        private readonly object m_Lock = new object();
        private Dictionary<string, string> m_Values;

        /// <summary>The values of the running program.</summary>
        public static ResourceDictionary Resources
        {
            get { return resources; }
        }

        /// <summary>Loads the values of an application id.</summary>
        public void LoadResources(int appId)
        {
            Dictionary<string, string> values = Read(appId);
            lock (m_Lock)
            {
                m_Values = values;
            }
        }

        /// <summary>The value of a key; empty when the data has none.</summary>
        public string GetResource(string key)
        {
            Dictionary<string, string> values;
            lock (m_Lock)
            {
                if (m_Values == null)
                {
                    m_Values = Read(DefaultAppId);
                }
                values = m_Values;
            }
            string value;
            if (key != null && values.TryGetValue(key, out value))
            {
                return value;
            }
            return string.Empty;
        }

        /// <summary>Reads the [*] section and then the section of the application id over it.</summary>
        private static Dictionary<string, string> Read(int appId)
        {
            Dictionary<string, string> common = new Dictionary<string, string>();
            Dictionary<string, string> application = new Dictionary<string, string>();
            string path = Path.Combine(Path.GetDirectoryName(typeof(ResourceDictionary).Assembly.Location), DataFileName);
            Dictionary<string, string> current = null;
            foreach (string rawLine in File.ReadAllLines(path, Encoding.UTF8))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string section = line.Substring(1, line.Length - 2).Trim();
                    current = section == "*" ? common : (section == appId.ToString() ? application : null);
                    continue;
                }
                int separator = line.IndexOf('=');
                if (current != null && separator > 0)
                {
                    current[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                }
            }
            foreach (KeyValuePair<string, string> pair in application)
            {
                common[pair.Key] = pair.Value;
            }
            return common;
        }
    }
}
