// Stand-in for PreviewLabs' CareerPrefs (PreviewLabs): a second file-backed store ("careerprefs.txt"
// under Application.persistentDataPath), kept as text like PlayerPrefs.
using System.Globalization;

namespace PreviewLabs
{
    public static class CareerPrefs
    {
        static PrefsFile store = new PrefsFile("careerprefs.txt");

        public static void SetInt(string key, int value)
        {
            store.Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key, int defaultValue)
        {
            return store.GetInt(key, defaultValue);
        }

        public static void SetBool(string key, bool value)
        {
            store.Set(key, value ? "True" : "False");
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            return store.GetBool(key, defaultValue);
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
