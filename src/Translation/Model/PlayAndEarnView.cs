/*
 * Text for the Play and Earn view: header, objective and award labels, platform names, shuffle,
 * refresh and filter messages, campaign states with explanations, and time-based availability.
 * Each is a plain string that stays null until assigned.
 */
namespace JalsaVel.Translation.Model
{
    public class PlayAndEarnView
    {
        public string PlayAndEarnHeader { get; set; }
        public string Objective { get; set; }
        public string Award { get; set; }
        public string Platform { get; set; }
        public string Platforms { get; set; }
        public string ShuffleCampaigns { get; set; }
        public string RefreshCampaigns { get; set; }
        public string TooManyFilters { get; set; }
        public string NoCampaignsForRegion { get; set; }
        /// <summary>
        /// AppTooOld, DailyLimitReached and BlockedFraud share names with members of Campaign, but
        /// they are separate properties, so each must be set on its own.
        /// </summary>
        public string AppTooOld { get; set; }
        public string Loading { get; set; }
        /// <summary>
        /// Platform labels, one string each: Andorid, IOs, PC, Web and Gh.
        /// </summary>
        public string Andorid { get; set; }
        public string IOs { get; set; }
        public string PC { get; set; }
        public string Web { get; set; }
        public string Gh { get; set; }
        /// <summary>
        /// State labels Done, InProgress, Available, Suspended, NotDone and Canceled; NotDone also
        /// has a matching Explanation text.
        /// </summary>
        public string Done { get; set; }
        public string InProgress { get; set; }
        public string Available { get; set; }
        public string Suspended { get; set; }
        public string NotDone { get; set; }
        public string NotDoneExplanation { get; set; }
        public string AvailableIn { get; set; }
        /// <summary>
        /// Unit abbreviations for minutes and hours, kept apart from AvailableIn and
        /// AvailableAfter.
        /// </summary>
        public string MinutesAbbr { get; set; }
        public string HoursAbbr { get; set; }
        public string Canceled { get; set; }
        public string Ok { get; set; }
        public string LetMeKnow { get; set; }
        public string NoElements { get; set; }
        public string DailyLimitReached { get; set; }
        /// <summary>
        /// DailyLimitReached, BlockedFraud and AvailableAfter each pair with an Explanation string.
        /// </summary>
        public string DailyLimitReachedExplanation { get; set; }
        public string NoCooldown { get; set; }
        public string BlockedFraud { get; set; }
        public string BlockedFraudExplanation { get; set; }
        public string AvailableAfter { get; set; }
        public string AvailableAfterExplanation { get; set; }
    }
}
