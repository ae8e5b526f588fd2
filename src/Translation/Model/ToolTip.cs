/*
 * Tool-tip texts covering pool availability, machine and user info, earnings, benchmark failure
 * causes, benchmark modes, tasks, awards, miner choice, idle mining, bonuses and a MacOsBeta note.
 * Each is a plain string that stays null until assigned.
 */
namespace JalsaVel.Translation.Model
{
    public class ToolTip
    {
        /// <summary>
        /// A CPU and GPU pair for pools that are not available.
        /// </summary>
        public string NoCpuPoolAvailable { get; set; }
        public string NoGpuPoolAvailable { get; set; }
        public string InfoMachine { get; set; }
        public string InfoUsername { get; set; }
        public string CpuThreadsTooltip { get; set; }
        public string InfoExpectedEarning { get; set; }
        public string InfoAlreadyEarned { get; set; }
        /// <summary>
        /// The BenchmarkFailure entries through BenchmarkFailureBuggedChipsetZ170A hold one string
        /// per named failure cause, thirteen in all.
        /// </summary>
        public string BenchmarkFailureFileLocked { get; set; }
        public string BenchmarkFailureFileNotFound { get; set; }
        public string BenchmarkFailureNoCuda { get; set; }
        public string BenchmarkFailureOldDrivers { get; set; }
        public string BenchmarkFailureConnectionBlocked { get; set; }
        public string BenchmarkFailureUnknownError { get; set; }
        public string BenchmarkFailureLowPerformance { get; set; }
        public string BenchmarkFailureInsufficientMemory { get; set; }
        public string BenchmarkFailureForceClose { get; set; }
        public string BenchmarkFailureNoCuda5 { get; set; }
        public string BenchmarkFailureNoNvidia { get; set; }
        public string BenchmarkFailureNoAmd { get; set; }
        public string BenchmarkFailureBuggedChipsetZ170A { get; set; }
        /// <summary>
        /// Lite and Unknown texts, then the three Info texts that share names with BenchmarkView's
        /// Lite, Full and FailedOnly labels.
        /// </summary>
        public string BenchmarkLite { get; set; }
        public string BenchmarkUnknownLiteOnly { get; set; }
        public string BenchmarkUnknownNoPool { get; set; }
        public string BenchmarkLiteInfo { get; set; }
        public string BenchmarkFullInfo { get; set; }
        public string BenchmarkFailedOnlyInfo { get; set; }
        public string NewTaskAvailable { get; set; }
        public string AwardInfo { get; set; }
        public string NoMinersInfo { get; set; }
        public string ManualMinerChoosingInfo { get; set; }
        public string StartMiningWhenIdleInfo { get; set; }
        /// <summary>
        /// The four Bonus entries cover the coin, the label, and the active and inactive states,
        /// matching MainView's MiningBonus, Active and Inactive.
        /// </summary>
        public string BonusCoinInfo { get; set; }
        public string BonusLabelInfo { get; set; }
        public string BonusActiveInfo { get; set; }
        public string BonusInactiveInfo { get; set; }
        public string MacOsBeta { get; set; }
    }
}
