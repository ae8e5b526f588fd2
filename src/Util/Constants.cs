using System;
using System.IO;

namespace JalsaVel.Util
{
    /// <summary>
    /// Paths in the data folder. They are computed on each access, so a changed XDG_CONFIG_HOME
    /// moves them.
    /// </summary>
    public static class Constants
    {
        public static string DefaultBenchmarkUsername => "JalsaVelUser";

        public static string DataFolder
        {
            get
            {
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "JalsaVel");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static string ConfigFile => Path.Combine(DataFolder, "config.json");
        public static string BenchmarkFile => Path.Combine(DataFolder, "benchmark.json");
        public static string TokenFile => Path.Combine(DataFolder, "token");
        public static string MeInfoCache => Path.Combine(DataFolder, "me.json");
        public static string LogFile => Path.Combine(DataFolder, "log.txt");
        public static string JalsaVelPathMiners => Path.Combine(DataFolder, "miners");
        public static string ImageCache => Path.Combine(DataFolder, "images");
    }
}
