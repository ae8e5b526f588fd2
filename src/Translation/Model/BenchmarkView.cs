/*
 * Text for the benchmark view: mode labels, progress messages, device listings, earnings labels
 * and start and retry prompts. Each entry is a plain string that stays null until assigned.
 */
namespace JalsaVel.Translation.Model
{
    public class BenchmarkView
    {
        public string StartEarningAfterBenchmark { get; set; }
        public string Total { get; set; }
        public string ShowPreviousReport { get; set; }
        public string ShowReport { get; set; }
        public string StartEarning { get; set; }
        public string CannotFindAnyDevice { get; set; }
        public string NoSupportedDevicesWithInBenchmark { get; set; }
        /// <summary>
        /// Three variants of the supported-devices text, one each for Windows, Linux and MacOS.
        /// </summary>
        public string SupportedDevicesListWindows { get; set; }
        public string SupportedDevicesListLinux { get; set; }
        public string SupportedDevicesListMacOS { get; set; }
        /// <summary>
        /// Lite, Full and FailedOnly share their names with ToolTip's BenchmarkLiteInfo,
        /// BenchmarkFullInfo and BenchmarkFailedOnlyInfo.
        /// </summary>
        public string Lite { get; set; }
        public string Full { get; set; }
        public string FailedOnly { get; set; }
        public string TryAgain { get; set; }
        public string YourEarnings { get; set; }
        public string Potential { get; set; }
        public string YourDevices { get; set; }
        public string AndMore { get; set; }
        public string YourGpus { get; set; }
        public string YourCpus { get; set; }
        public string ClickBenchmarkToStart { get; set; }
        /// <summary>
        /// StartingBenchmark and the two Analysing entries split the progress text between GPU and
        /// CPU.
        /// </summary>
        public string StartingBenchmark { get; set; }
        public string AnalysingGpuPerformance { get; set; }
        public string AnalysingCpuPerformance { get; set; }
        public string Of { get; set; }
    }
}
