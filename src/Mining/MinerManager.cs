using System.Collections.Generic;
using System.Linq;
using JalsaVel.Adapter;
using JalsaVel.Api.Model;
using JalsaVel.Configuration;
using JalsaVel.Log;
using JalsaVel.Notification;
using JalsaVel.Translation;

namespace JalsaVel.Mining
{
    public static class MinerManager
    {
        /// <summary>
        /// The miners the detected adapters can run.
        /// </summary>
        public static List<BaseMiner> SupportedMiners { get; private set; } = new List<BaseMiner>();

        /// <summary>
        /// The supported miners enabled in the benchmark config. Replaced, never changed in place,
        /// since the polling thread and the views read it.
        /// </summary>
        public static List<BaseMiner> Miners { get; private set; } = new List<BaseMiner>();

        public static List<BaseMiner> UniqueMiners => Miners.GroupBy(m => m.Version).Select(g => g.First()).ToList();

        public static void Init()
        {
            LogManager.Debug("Init MinerManager.");

            List<BaseMiner> all = new List<BaseMiner> { new XMRig() };

            foreach (AdapterManager.AdapterType adapterType in new[] { AdapterManager.AdapterType.Nvidia, AdapterManager.AdapterType.Amd })
            {
                all.AddRange(GMiner.Currencies.Select(c => new GMiner(adapterType, c)));
            }

            SupportedMiners = all.FindAll(m => AdapterManager.IsAnyAdapterAvailable(m.AdapterType));
            Miners = SupportedMiners.FindAll(m => ConfigManager.Benchmark.Miners.Contains(m.Name));

            LogManager.Info($"Supported miners: {string.Join(", ", SupportedMiners.Select(m => m.Name))}; enabled: {string.Join(", ", Miners.Select(m => m.Name))}");
        }

        /// <summary>
        /// Per adapter type, enables the supported miner the calculator ranks most profitable.
        /// </summary>
        public static void EnableMostProfitableMinerFromCalculator(CalculatorResponse calculatorResponse)
        {
            if (calculatorResponse?.Data == null)
            {
                LogManager.Warn("No calculator response, no miner enabled.");
                return;
            }

            List<string> names = new List<string>(ConfigManager.Benchmark.Miners);

            foreach (IGrouping<AdapterManager.AdapterType, CalculatorMiner> ranking in calculatorResponse.Data
                .Where(c => SupportedMiners.Any(m => m.Name == c.Miner && m.AdapterType == c.AdapterType))
                .GroupBy(c => c.AdapterType))
            {
                CalculatorMiner best = ranking.OrderByDescending(c => c.Profit).First();

                if (!names.Contains(best.Miner))
                {
                    names.Add(best.Miner);
                    LogManager.Info($"Miner enabled from the calculator: {best.Miner} ({best.AdapterType}, profit {best.Profit})");
                }
            }

            ConfigManager.Benchmark.Miners = names;
            ConfigManager.SaveBenchmark();

            Miners = SupportedMiners.FindAll(m => names.Contains(m.Name));
        }

        /// <summary>
        /// Per adapter type, activates the enabled miner whose currency pays most in the last
        /// currency list, with that currency's pool, and deactivates the others. An activated
        /// miner that stays the best keeps its pool unless force is true.
        /// </summary>
        public static void ActivateMostProfitableMiners(bool force)
        {
            foreach (IGrouping<AdapterManager.AdapterType, BaseMiner> group in Miners.GroupBy(m => m.AdapterType))
            {
                BaseMiner best = group
                    .Where(m => CurrencyManager.GetCurrency(m.Currency) != null)
                    .OrderByDescending(m => CurrencyManager.GetCurrency(m.Currency).Rate)
                    .FirstOrDefault();

                foreach (BaseMiner miner in group.Where(m => m != best && m.IsActivated))
                {
                    miner.IsActivated = false;
                    miner.Pool = null;
                    LogManager.Info($"Miner deactivated: {miner.Name}");
                }

                if (best != null && (!best.IsActivated || force))
                {
                    best.Pool = CurrencyManager.GetCurrency(best.Currency).Pool;
                    best.IsActivated = true;
                    LogManager.Info($"Miner activated: {best.Name}, pool: {best.Pool ?? "none"}");
                }
            }
        }

        /// <summary>
        /// Gives activated miners without a pool the pool of their currency when the last list has one.
        /// </summary>
        public static void RestartMinersWithoutPool()
        {
            foreach (BaseMiner miner in Miners.Where(m => m.IsActivated && m.Pool == null))
            {
                string pool = CurrencyManager.GetCurrency(miner.Currency)?.Pool;

                if (pool != null)
                {
                    miner.Pool = pool;
                    LogManager.Info($"Miner {miner.Name} got its pool: {pool}");
                }
            }
        }

        /// <summary>
        /// False with no enabled miner: the downloading view then waits for the calculator's choice.
        /// </summary>
        public static bool AreAllMinersFilesAvailable(bool showUI)
        {
            List<BaseMiner> uniqueMiners = UniqueMiners;
            bool available = uniqueMiners.Any() && uniqueMiners.All(m => m.HasAllFiles());

            if (!available && showUI)
            {
                NotificationManager.Show(TranslationManager.T.Notification.CannotFindAllMinersFile);
            }

            return available;
        }
    }
}
