/*
 * Strings for the benchmark report window: Passed, Failed and Warning labels, earnings, log export
 * and a help request.
 */
namespace JalsaVel.Translation.Model
{
    public class BenchmarkReportWindow
    {
        public string ExportLogs { get; set; }
        public string BenchmarkReport { get; set; }
        public string AskForHelp { get; set; }
        public string Failed { get; set; }
        public string Passed { get; set; }
        public string Warning { get; set; }
        public string Earnings { get; set; }
    }
}
