// Stand-in for PreviewLabs' PlayerPrefs (PreviewLabs): a file-backed store ("playerprefs.txt" under
// Application.persistentDataPath) that keeps every value as text, so GetString reads back any type.
using System.Globalization;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        static PrefsFile store = new PrefsFile("playerprefs.txt");

        public static void SetInt(string key, int value)
        {
            store.Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key, int defaultValue)
        {
            return store.GetInt(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            store.Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetBool(string key, bool value)
        {
            store.Set(key, value ? "True" : "False");
        }

        public static bool GetBool(string key)
        {
            return store.GetBool(key, false);
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            return store.GetBool(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            store.Set(key, value);
        }

        public static string GetString(string key, string defaultValue)
        {
            return store.Get(key, defaultValue);
        }

        public static void Flush()
        {
            store.Flush();
        }

        public static void DeleteAll()
        {
            store.DeleteAll();
        }
    }
}
