/*
 * Messages for campaign request outcomes such as limits, expiry, fraud blocks and an outdated app.
 * They are reached as Translation.Notification.Campaign, because Notification nests this type.
 */
namespace JalsaVel.Translation.Model
{
    public class Campaign
    {
        public string AlreadyDone { get; set; }
        public string InBlockPeriod { get; set; }
        public string NotActive { get; set; }
        public string MaxInProgressReached { get; set; }
        public string Canceled { get; set; }
        public string FraudWarn { get; set; }
        public string AppTooOld { get; set; }
        public string RequestError { get; set; }
        public string Expired { get; set; }
        public string DailyLimitReached { get; set; }
        public string QueueWaiting { get; set; }
        public string BlockedFraud { get; set; }
        public string AccountNotVerified { get; set; }
    }
}
