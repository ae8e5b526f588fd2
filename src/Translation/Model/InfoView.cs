/*
 * Strings for the info view: OtherAntyvirus and exclusion guidance, a VirusTotal report label,
 * community and review links, and a missing administrator permission notice with its explanation.
 */
namespace JalsaVel.Translation.Model
{
    public class InfoView
    {
        public string InfoText { get; set; }

        public string OtherAntyvirus { get; set; }

        public string DiscordCommunity { get; set; }

        public string VirusTotalReport { get; set; }

        public string FacebookCommunity { get; set; }

        public string CheckReviews { get; set; }

        public string AddToExclusions { get; set; }

        public string NoAdministratorPermission { get; set; }

        public string WhyItIsImportant { get; set; }
    }
}
