using System.Globalization;
using System.IO;

namespace PELDEBEX.Client.Language
{
    /// <summary>
    /// Texts in the user's language, that is the current UI culture, from the language files built
    /// into this assembly (one "key=text" a line). A language with no file of its own gets English.
    /// </summary>
    internal static class LanguageService
    {
        public static string GetString(string key)
        {
            var assembly = typeof(LanguageService).Assembly;
            var stream = assembly.GetManifestResourceStream(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName + ".txt")
                ?? assembly.GetManifestResourceStream("en.txt");
            using (var reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.StartsWith(key + "=")) return line.Substring(key.Length + 1);
                }
            }
            return key;
        }
    }
}
