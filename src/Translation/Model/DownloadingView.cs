/*
 * Text for the download screen: its header, antivirus and Discord help, and the miner URL and
 * selection steps.
 */
namespace JalsaVel.Translation.Model
{
    public class DownloadingView
    {
        public string DownloadingHeader { get; set; }
        public string ExtractingAntivirusInfo { get; set; }
        public string DiscordDownloadingHelp { get; set; }
        public string CheckingMinersUrl { get; set; }
        public string ChoosingBestMiners { get; set; }
    }
}
