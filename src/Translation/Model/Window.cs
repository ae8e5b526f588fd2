/*
 * Groups six window text models, read as Translation.Window.X.Y, for example
 * Translation.Window.Main.Install.
 */
namespace JalsaVel.Translation.Model
{
    public class Window
    {
        public MainWindow Main { get; set; }
        public ChangelogWindow Changelog { get; set; }
        public BenchmarkReportWindow BenchmarkReport { get; set; }
        public CampaignDetailsWindow CampaignDetails { get; set; }
        public HelpMeWindow HelpMe { get; set; }
        public TicketWindow Ticket { get; set; }
    }
}
