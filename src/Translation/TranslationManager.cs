/*
 * Keeps one translation per supported language and picks the one that matches the configured
 * language code. Init must run first: it loads each entry of the language table into the
 * translations map through JsonUtil. T then indexes that map, with English as the fallback. The
 * remaining methods convert between language codes and display names, map month numbers to names
 * and test for default user names.
 */
using JalsaVel.Configuration;
using JalsaVel.Translation.Model;
using JalsaVel.Util;
using JalsaVel.Util.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalsaVel.Translation
{
    public class TranslationManager
    {
        public static readonly string DefaultLanguageIso = "en";
        /// <summary>
        /// Maps two-letter ISO codes to each language's own display name; Init and every code/name
        /// conversion below read this table.
        /// </summary>
        static Dictionary<string, string> languages = new Dictionary<string, string>
        {
            { "en", "English" },
            { "pl", "Polski" },
            { "pt", "Português" },
            { "ru", "Русский" },
            { "ko", "한국어" }
        };

        static Dictionary<string, Model.Translation> translations = new Dictionary<string, Model.Translation>();

        public static Model.Translation T
        {
            get
            {
                // Falls back to "en" while no config is loaded, and to the English translation
                // when the configured code has no entry. Before Init, the indexer throws
                // KeyNotFoundException.
                var lang = ConfigManager.Config == null ? DefaultLanguageIso : ConfigManager.Config.Lang;
                return translations.ContainsKey(lang) ? translations[lang] : translations[DefaultLanguageIso];
            }
        }

        public static void Init()
        {
            foreach (var kp in languages)
            {
                // Dictionary.Add throws on a duplicate key, so a second Init call fails with
                // ArgumentException.
                translations.Add(kp.Key, JsonUtil.DeserializeTranslation(kp.Key));
            }
        }

        public static bool IsDefaultUsername(string username)
        {
            return username == Constants.DefaultBenchmarkUsername || translations.Values.Any(c => c.Common.DefaultUser == username);
        }

        public static string GetMonth(int month)
        {
            // Months are 1-based: 3 gives March in the current language, and 0 or 13 gives "unk".
            switch (month)
            {
                case 1:
                    return TranslationManager.T.DateTime.January;
                case 2:
                    return TranslationManager.T.DateTime.February;
                case 3:
                    return TranslationManager.T.DateTime.March;
                case 4:
                    return TranslationManager.T.DateTime.April;
                case 5:
                    return TranslationManager.T.DateTime.May;
                case 6:
                    return TranslationManager.T.DateTime.June;
                case 7:
                    return TranslationManager.T.DateTime.July;
                case 8:
                    return TranslationManager.T.DateTime.August;
                case 9:
                    return TranslationManager.T.DateTime.September;
                case 10:
                    return TranslationManager.T.DateTime.October;
                case 11:
                    return TranslationManager.T.DateTime.November;
                case 12:
                    return TranslationManager.T.DateTime.December;
                default:
                    return "unk";
            }
        }

        public static string[] GetAvailableTranslations()
        {
            return languages.Values.ToArray();
        }

        public static string GetLanguageISO(string languageTranslation)
        {
            // A name not in the table yields the default pair, whose Key is null. So "Polski"
            // gives "pl" and "Deutsch" gives "en".
            var result = languages.FirstOrDefault(x => x.Value == languageTranslation).Key;
            return !string.IsNullOrEmpty(result) ? result : DefaultLanguageIso;
        }

        public static string GetLanguageTranslation(string langIso)
        {
            return languages.ContainsKey(langIso) ? languages[langIso] : languages[DefaultLanguageIso];
        }

        public static string GetSystemLanguage()
        {
            var lang = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // A German UI culture gives "de", which has no entry, so "en" is returned.
            return languages.ContainsKey(lang) ? lang : DefaultLanguageIso;
        }
    }
}
