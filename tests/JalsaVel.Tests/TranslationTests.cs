/*
 * Checks the translation layer against the shared test environment: every language must load the
 * same tree of non-blank texts as English, unknown codes, names and cultures fall back to English,
 * and default user names are recognised whatever the language. The tests set
 * ConfigManager.Config.Lang and then read TranslationManager.T, relying on T following that
 * setting. Config is shared by the whole run, so each test that changes the language puts back the
 * one it found in a finally block.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JalsaVel.Configuration;
using JalsaVel.Translation;
using JalsaVel.Util;
using Xunit;

namespace JalsaVel.Tests
{
    public class TranslationTests
    {
        /// <summary>
        /// The first entry is the reference; the test skips it and compares each other language
        /// with it.
        /// </summary>
        private static readonly string[] languages = { "en", "pl", "pt", "ru", "ko" };

        /// <summary>
        /// The paths of the texts a translation holds, e.g. "View.Main.AlreadyEarned".
        /// </summary>
        private static IEnumerable<string> keys(object group, string path = "")
        {
            // Walks the public properties by reflection: a string is a leaf whose path is
            // returned, any other non-null value is a group walked with its name and a dot added,
            // and a null is skipped.
            foreach (var property in group.GetType().GetProperties())
            {
                var value = property.GetValue(group);
                if (value is string text)
                {
                    // A blank text fails with its own path as the message, so the missing entry is
                    // named.
                    Assert.False(string.IsNullOrWhiteSpace(text), path + property.Name);
                    yield return path + property.Name;
                }
                else if (value != null)
                {
                    foreach (var key in keys(value, path + property.Name + "."))
                        yield return key;
                }
            }
        }

        [Fact]
        public void AllLanguagesLoadWithTheSameKeysAndFallBackToEnglish()
        {
            TestEnv.Init();
            var lang = ConfigManager.Config.Lang;
            try
            {
                ConfigManager.Config.Lang = "en";
                // ToList runs the lazy walk now, while English is set; without it the list would
                // be built later under whatever language is then set.
                var english = keys(TranslationManager.T).ToList();
                Assert.Contains("View.Licence.LicenseHeader", english);
                Assert.Contains("Notification.CannotChooseBestMinerFromCalulator", english);
                foreach (var iso in languages.Skip(1))
                {
                    ConfigManager.Config.Lang = iso;
                    // Assert.Equal compares the sequences in order, so key order counts as well as
                    // key names.
                    Assert.Equal(english, keys(TranslationManager.T));
                    // Each translation must give its own default user name and not keep this
                    // literal.
                    Assert.NotEqual("JalsaVelUser", TranslationManager.T.Common.DefaultUser);
                }

                // "xx" is not a known language, so month names come out in English, and months
                // outside 1 to 12 give "unk".
                ConfigManager.Config.Lang = "xx";
                Assert.Equal("January", TranslationManager.GetMonth(1));
                Assert.Equal("December", TranslationManager.GetMonth(12));
                Assert.Equal("unk", TranslationManager.GetMonth(0));
                Assert.Equal("unk", TranslationManager.GetMonth(13));
            }
            finally
            {
                ConfigManager.Config.Lang = lang;
            }
        }

        [Fact]
        public void LanguageNamesAndSystemLanguageFallBackToEnglish()
        {
            TestEnv.Init();
            Assert.Equal("pl", TranslationManager.GetLanguageISO("Polski"));
            Assert.Equal("en", TranslationManager.GetLanguageISO("Klingon"));
            Assert.Equal("한국어", TranslationManager.GetLanguageTranslation("ko"));
            Assert.Equal("English", TranslationManager.GetLanguageTranslation("xx"));

            var culture = CultureInfo.CurrentUICulture;
            try
            {
                // "pt-BR" resolves to "pt" by its language part; "fr-FR" has no translation here
                // and gives "en".
                CultureInfo.CurrentUICulture = new CultureInfo("pt-BR");
                Assert.Equal("pt", TranslationManager.GetSystemLanguage());
                CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
                Assert.Equal("en", TranslationManager.GetSystemLanguage());
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void DefaultUsernameOfAnyLanguageIsDefault()
        {
            TestEnv.Init();
            var lang = ConfigManager.Config.Lang;
            try
            {
                // The Russian default name is read first and English set afterwards, so the check
                // below has to accept a name from a language other than the current one.
                ConfigManager.Config.Lang = "ru";
                var russian = TranslationManager.T.Common.DefaultUser;
                ConfigManager.Config.Lang = "en";

                Assert.True(TranslationManager.IsDefaultUsername(russian));
                Assert.True(TranslationManager.IsDefaultUsername(Constants.DefaultBenchmarkUsername));
                Assert.False(TranslationManager.IsDefaultUsername("alice"));
            }
            finally
            {
                ConfigManager.Config.Lang = lang;
            }
        }
    }
}
