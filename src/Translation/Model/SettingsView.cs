/*
 * Text for the settings view: operating mode and GPU mode labels, section names, window and tray
 * behaviour, mining toggles, currency and CPU thread options, miner choices, about details, device
 * selection and two-step verification. Each is a plain string that stays null until assigned.
 */
namespace JalsaVel.Translation.Model
{
    public class SettingsView
    {
        public string OperatingMode { get; set; }
        /// <summary>
        /// Two GPU mode labels shown under OperatingMode: Comfort and HigherEarnings.
        /// </summary>
        public string GpuModeComfort { get; set; }
        public string GpuModeHigherEarnings { get; set; }
        public string Main { get; set; }
        public string Mining { get; set; }
        public string Expert { get; set; }
        public string About { get; set; }
        public string EstimatedEarningPeriod { get; set; }
        public string CloseOnExit { get; set; }
        public string DisableNotificationsWhenMinimalized { get; set; }
        public string StartMinimalized { get; set; }
        public string StartMiningWhenIdle { get; set; }
        /// <summary>
        /// GpuMining and CpuMining form a pair, like the Nvidia and AMD miner-choice labels further
        /// down.
        /// </summary>
        public string GpuMining { get; set; }
        public string CpuMining { get; set; }
        public string Currnecy { get; set; }
        public string ShowMiningWindow { get; set; }
        public string MinimalizeToTray { get; set; }
        public string AutoScaleBtc { get; set; }
        public string ApplicationAutostart { get; set; }
        public string AutoStartMining { get; set; }
        public string CpuThreads { get; set; }
        public string UsedLibraries { get; set; }
        public string UsedMiners { get; set; }
        public string RecentChanges { get; set; }
        public string Released { get; set; }
        public string UninstallApp { get; set; }
        public string AutoChooseCrypto { get; set; }
        public string NoMiners { get; set; }
        /// <summary>
        /// Separate miner-choice labels for Nvidia and AMD.
        /// </summary>
        public string ChooseNvidiaMiner { get; set; }
        public string ChooseAmdMiner { get; set; }
        public string EstimatedEarnings { get; set; }
        public string SelectedDevices { get; set; }
        public string NoSelectedDevices { get; set; }
        public string TwoStepVerification { get; set; }
    }
}
