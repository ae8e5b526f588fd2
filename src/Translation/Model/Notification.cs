/*
 * Message texts for notifications covering device and benchmark problems, downloads, extraction
 * and updates, saving errors, links, tickets and maintenance. Each is a plain string that stays
 * null until assigned.
 */
namespace JalsaVel.Translation.Model
{
    public class Notification
    {
        public string NoPoolsForChoseDevices { get; set; }
        public string LogSaved { get; set; }
        public string LogSavingError { get; set; }
        public string CannotOpenLink { get; set; }
        public string NoSupportedDevices { get; set; }
        public string NoSuccessBenchmark { get; set; }
        public string DifferentAdapters { get; set; }
        public string CannotStartAutoStartMining { get; set; }
        public string NoBenchmarkResult { get; set; }
        public string ApplicationIsOffline { get; set; }
        public string NotEnoughFreeSpace { get; set; }
        public string CannotSaveConfig { get; set; }
        public string CannotSaveBenchmark { get; set; }
        /// <summary>
        /// GPU and CPU variants pair up here: NoGpuBenchmarkSuccess with NoCpuBenchmarkSuccess, and
        /// NoGpu with NoCpu.
        /// </summary>
        public string NoGpuBenchmarkSuccess { get; set; }
        public string NoCpuBenchmarkSuccess { get; set; }
        public string NoGpu { get; set; }
        public string NoCpu { get; set; }
        public string CannotFindMinersUrl { get; set; }
        public string CannotFindAllMinersFile { get; set; }
        public string ExtractingError { get; set; }
        public string NoChoseDevice { get; set; }
        public string DownloadingUpdateError { get; set; }
        public string DownloadingMinersError { get; set; }
        public string DownloadingUpdateDirectoryNotFound { get; set; }
        /// <summary>
        /// Downloading, Installing, UpdateCompleted and Extracting are separate status texts from
        /// the error entries above.
        /// </summary>
        public string ApplicationMinimalizedToTray { get; set; }
        public string Downloading { get; set; }
        public string Installing { get; set; }
        public string UpdateCompleted { get; set; }
        public string Extracting { get; set; }
        public string CannotChooseBestMinerFromCalulator { get; set; }
        public string NoAdministratorPermission { get; set; }
        public string CannotSendTicket { get; set; }
        public string InvalidEmail { get; set; }
        public string CannotEnableManualCryptoChoice { get; set; }
        public string MaintenanceNotification { get; set; }
        /// <summary>
        /// The only member that is not a string: campaign outcome messages live in the nested
        /// Campaign type and are read as Notification.Campaign.X, so that object must be set too.
        /// </summary>
        public Campaign Campaign { get; set; }
    }
}
