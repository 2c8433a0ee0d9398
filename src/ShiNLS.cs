using System.Collections.Generic;
using System.IO;

namespace Shisen
{
    /// <summary>
    /// Every text the user sees, in the 18 languages of the Language menu. The table is
    /// ShiNLS.txt: a line "[XX]" starts language XX, and each line "id=text" below it gives one
    /// text, with \n for a new line and \t before a menu item's shortcut.
    /// </summary>
    public static class ShiNLS
    {
        public static string curLanguage = "EN";
        public static string[] languageList = { "EN", "DE", "FR", "HU", "IT", "NO", "RU", "SE", "UZ", "AR", "BN", "CN", "ES", "HI", "JA", "MS", "NL", "PT" };
        public static int numberOfLanguages = 18;

        private static readonly Dictionary<string, Dictionary<int, string>> table = Load();

        private static Dictionary<string, Dictionary<int, string>> Load()
        {
            Dictionary<string, Dictionary<int, string>> languages = new Dictionary<string, Dictionary<int, string>>();
            Dictionary<int, string> texts = null;
            using (StreamReader reader = new StreamReader(typeof(ShiNLS).Assembly.GetManifestResourceStream("Shisen.ShiNLS.txt")))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.StartsWith("["))
                    {
                        texts = new Dictionary<int, string>();
                        languages[line.Substring(1, line.IndexOf(']') - 1)] = texts;
                    }
                    else if (texts != null && line.IndexOf('=') > 0)
                    {
                        int separator = line.IndexOf('=');
                        texts[int.Parse(line.Substring(0, separator))] = line.Substring(separator + 1).Replace("\\n", "\n").Replace("\\t", "\t");
                    }
                }
            }
            return languages;
        }

        /// <summary>
        /// The text with that id in that language; an unknown language answers in English, and an
        /// unknown id with an empty text.
        /// </summary>
        public static string GetString(int id, string language)
        {
            Dictionary<int, string> texts;
            if (language == null || !table.TryGetValue(language, out texts))
                texts = table["EN"];
            string text;
            return texts.TryGetValue(id, out text) ? text : "";
        }

        /// <summary>
        /// A menu item's text: what stands before the tab.
        /// </summary>
        public static string GetStringHead(int id, string language)
        {
            string text = GetString(id, language);
            int tab = text.IndexOf('\t');
            return tab < 0 ? text : text.Substring(0, tab);
        }

        /// <summary>
        /// A menu item's shortcut: what stands after the tab, or nothing.
        /// </summary>
        public static string GetStringTail(int id, string language)
        {
            string text = GetString(id, language);
            int tab = text.IndexOf('\t');
            return tab < 0 ? "" : text.Substring(tab + 1);
        }
    }
}
