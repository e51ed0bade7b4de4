// Stand-in for the file store behind PreviewLabs' PlayerPrefs and CareerPrefs (PreviewLabs): values are
// kept as text in memory, read from a file under Application.persistentDataPath on first use and
// written back by Flush, one "key=value" line each (keys hold no '='; '\', newlines and returns in
// values are escaped).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace PreviewLabs
{
    internal class PrefsFile
    {
        string fileName;
        Dictionary<string, string> values;

        public PrefsFile(string fileName)
        {
            this.fileName = fileName;
        }

        string FilePath()
        {
            return Path.Combine(Application.persistentDataPath, fileName);
        }

        Dictionary<string, string> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath()))
                {
                    foreach (string line in File.ReadAllLines(FilePath()))
                    {
                        int split = line.IndexOf('=');
                        if (split > 0)
                        {
                            values[line.Substring(0, split)] = Unescape(line.Substring(split + 1));
                        }
                    }
                }
            }
            return values;
        }

        public void Set(string key, string value)
        {
            Values()[key] = value;
        }

        public string Get(string key, string defaultValue)
        {
            string value;
            return Values().TryGetValue(key, out value) ? value : defaultValue;
        }

        public int GetInt(string key, int defaultValue)
        {
            string value = Get(key, null);
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public bool GetBool(string key, bool defaultValue)
        {
            string value = Get(key, null);
            return value == null ? defaultValue : value == "True";
        }

        public void Flush()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in Values())
            {
                text.Append(pair.Key).Append('=').Append(Escape(pair.Value)).Append('\n');
            }
            File.WriteAllText(FilePath(), text.ToString());
        }

        public void DeleteAll()
        {
            values = new Dictionary<string, string>();
            if (File.Exists(FilePath()))
            {
                File.Delete(FilePath());
            }
        }

        static string Escape(string value)
        {
            return value.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string value)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '\\' && i + 1 < value.Length)
                {
                    i++;
                    text.Append(value[i] == 'n' ? '\n' : value[i] == 'r' ? '\r' : value[i]);
                }
                else
                {
                    text.Append(value[i]);
                }
            }
            return text.ToString();
        }
    }
}
