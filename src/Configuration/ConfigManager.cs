using JalsaVel.Log;
using JalsaVel.Translation;
using JalsaVel.Util;
using JalsaVel.Util.Json;
using System;
using System.IO;

namespace JalsaVel.Configuration
{
    /// <summary>
    /// The config and benchmark config, kept as JSON files in the data folder. Both are null until
    /// Init.
    /// </summary>
    public static class ConfigManager
    {
        public static Config Config { get; private set; }
        public static Benchmark Benchmark { get; private set; }

        public static void Init()
        {
            Config = load<Config>(Constants.ConfigFile) ?? new Config
            {
                Lang = TranslationManager.GetSystemLanguage(),
                Username = Constants.DefaultBenchmarkUsername,
                Machine = Environment.MachineName,
                MiningEnabled = true
            };
            Benchmark = load<Benchmark>(Constants.BenchmarkFile) ?? new Benchmark { BenchmarkType = BenchmarkType.AUTO };
            SaveConfig();
            SaveBenchmark();
        }

        public static void SaveConfig()
        {
            File.WriteAllText(Constants.ConfigFile, JsonUtil.Serialize(Config));
        }

        public static void SaveBenchmark()
        {
            File.WriteAllText(Constants.BenchmarkFile, JsonUtil.Serialize(Benchmark));
        }

        /// <summary>
        /// A missing, empty or unreadable file gives null, so the defaults are used.
        /// </summary>
        private static T load<T>(string path) where T : class
        {
            if (!File.Exists(path))
            {
                return null;
            }
            try
            {
                return JsonUtil.Deserialize<T>(File.ReadAllText(path));
            }
            catch (Exception e)
            {
                LogManager.Warn(e);
                return null;
            }
        }
    }
}
