/*
 * The tests load the real text table through ShiNLS and check it language by language. Every used
 * id must give visible text, and format texts must accept the arguments the program passes. The
 * win-time label must not repeat the hall-of-fame title, menu texts must split at the tab, and
 * unknown languages or ids must fall back. GetString answers a missing language in English, so the
 * Distinct check on text 244 is what exposes a language without its own section.
 */
using System.Linq;
using Shisen;
using Xunit;

namespace Shisen.Tests
{
    public class ShiNLSTests
    {
        // Every id the program shows.
        private static readonly int[] UsedIds =
        {
            0, 6, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 28, 34, 50,
            60, 61, 62, 63, 66, 67, 68, 69, 90, 91, 92, 96, 100, 101, 103, 104, 105, 106, 107,
            110, 111, 112, 113, 114, 115, 140, 141, 142, 143, 145, 146, 147, 148, 149, 150, 151,
            152, 153, 154, 155, 156, 158, 159, 160, 161, 162, 163, 164, 165, 166, 167, 168, 169,
            170, 171, 172, 173, 174, 175, 176, 177, 178, 179, 180, 181, 182, 183, 187, 188, 190,
            191, 194, 196, 197, 211, 212, 213, 214, 215, 217, 218, 244, 245,
            300, 301, 302, 303, 304, 305, 306, 307, 308, 309, 310, 311, 312, 313, 314, 315, 316, 317
        };

        [Fact]
        public void EveryLanguageHasEveryText()
        {
            // languageList and numberOfLanguages are kept apart, so this ties the stated count to
            // the array.
            Assert.Equal(ShiNLS.numberOfLanguages, ShiNLS.languageList.Length);
            // Each language has a table of its own, which names the language in its own words.
            Assert.Equal(ShiNLS.numberOfLanguages, ShiNLS.languageList.Select(language => ShiNLS.GetString(244, language)).Distinct().Count());
            foreach (string language in ShiNLS.languageList)
            {
                // Trim makes a text of only spaces count as missing. Collecting "language id"
                // pairs, such as "DE 300", lets one failure report every gap at once.
                string[] missing = UsedIds.Where(id => ShiNLS.GetString(id, language).Trim().Length == 0).Select(id => language + " " + id).ToArray();
                Assert.Empty(missing);
            }
        }

        [Fact]
        public void FormatTextsTakeTheirArgumentsInEveryLanguage()
        {
            foreach (string language in ShiNLS.languageList)
            {
                // string.Format throws when a text names an argument index beyond those passed.
                // Expecting "01" from the value 1 also requires the text to pad one-digit numbers
                // to two digits.
                Assert.Contains("01", string.Format(ShiNLS.GetString(91, language), 1, 2, 3));
                Assert.Contains("03", string.Format(ShiNLS.GetString(91, language), 1, 2, 3));
                Assert.Contains("17", string.Format(ShiNLS.GetString(96, language), 17));
                // Text 92 gets four arguments and must show the fourth, so it has to refer to
                // index 3.
                Assert.Contains("143", string.Format(ShiNLS.GetString(92, language), 1, 2, 3, 143));
                Assert.Contains("1.2.3", string.Format(ShiNLS.GetString(113, language), "1.2.3"));
            }
        }

        [Fact]
        public void TheTimeBelowTheTableIsThePlayersTimeAlone()
        {
            // Text 90 stands before the time after every win, whether or not it made the table,
            // so it names no hall of fame (text 21).
            foreach (string language in ShiNLS.languageList)
                Assert.DoesNotContain(ShiNLS.GetString(21, language).ToLowerInvariant(), ShiNLS.GetString(90, language).ToLowerInvariant());
        }

        [Fact]
        public void MenuTextsSplitIntoItemAndShortcut()
        {
            foreach (string language in ShiNLS.languageList)
            {
                // Text 147 must carry a shortcut ending in "+N" after its tab. Text 159 has no
                // tab, so its tail is empty and its head is the whole text.
                Assert.EndsWith("+N", ShiNLS.GetStringTail(147, language));
                Assert.DoesNotContain("\t", ShiNLS.GetStringHead(147, language));
                Assert.NotEmpty(ShiNLS.GetStringHead(147, language));
                Assert.Equal("", ShiNLS.GetStringTail(159, language));
                Assert.Equal(ShiNLS.GetString(159, language), ShiNLS.GetStringHead(159, language));
            }
            // Exact equality means the English item has no trailing space before the tab.
            Assert.Equal("New game", ShiNLS.GetStringHead(147, "EN"));
        }

        [Fact]
        public void AnUnknownLanguageAnswersInEnglish()
        {
            // "XX" has no section, so it falls back to English. Id 9999 is absent and yields the
            // empty text rather than throwing.
            Assert.Equal(ShiNLS.GetString(19, "EN"), ShiNLS.GetString(19, "XX"));
            Assert.Equal("Deutsch", ShiNLS.GetString(244, "DE"));
            Assert.Equal("", ShiNLS.GetString(9999, "EN"));
        }
    }
}
