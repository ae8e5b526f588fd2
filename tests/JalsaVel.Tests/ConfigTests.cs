/*
 * Checks that config and benchmark settings survive a save followed by ConfigManager.Init, then
 * writes the old values back.
 */
using JalsaVel.Configuration;
using Xunit;

namespace JalsaVel.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void ConfigIsSavedAndReadBack()
        {
            TestEnv.Init();
            var config = ConfigManager.Config;
            // The previous values are kept so finally can restore the saved files for other tests.
            var (user, machine) = (config.Username, config.Machine);
            config.Username = "alice";
            config.Machine = "rig-1";
            ConfigManager.Benchmark.Miners.Add("XMRig");
            ConfigManager.SaveConfig();
            ConfigManager.SaveBenchmark();
            try
            {
                // Init reloads from disk; NotSame proves the values below come from the files
                // rather than the object in memory.
                ConfigManager.Init();
                Assert.NotSame(config, ConfigManager.Config);
                Assert.Equal("alice", ConfigManager.Config.Username);
                Assert.Equal("rig-1", ConfigManager.Config.Machine);
                Assert.Equal(config.Lang, ConfigManager.Config.Lang);
                Assert.Equal(config.MiningEnabled, ConfigManager.Config.MiningEnabled);
                Assert.Contains("XMRig", ConfigManager.Benchmark.Miners);
                // The benchmark type, which is not changed here, must come back as AUTO.
                Assert.Equal(BenchmarkType.AUTO, ConfigManager.Benchmark.BenchmarkType);
            }
            finally
            {
                ConfigManager.Config.Username = user;
                ConfigManager.Config.Machine = machine;
                ConfigManager.Benchmark.Miners.Remove("XMRig");
                ConfigManager.SaveConfig();
                ConfigManager.SaveBenchmark();
            }
        }
    }
}
