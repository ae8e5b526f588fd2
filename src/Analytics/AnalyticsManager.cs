using System.Threading.Tasks;
using JalsaVel.Api;
using JalsaVel.Configuration;

namespace JalsaVel.Analytics
{
    public static class AnalyticsManager
    {
        public enum AnalyticsEvent
        {
            news, twitter, discord, facebook, telegram
        }

        /// <summary>
        /// Posts the event in the background, only while the API has diagnostic enabled.
        /// </summary>
        public static void SendEvent(AnalyticsEvent analyticsEvent)
        {
            if (ConfigManager.Config != null && ConfigManager.Config.Diagnostic)
            {
                Task.Run(() => ApiManager.PostAnalytics(analyticsEvent.ToString()));
            }
        }
    }
}
