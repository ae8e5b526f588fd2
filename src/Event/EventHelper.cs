/*
 * Static events the program raises after fresh data is stored, one for each kind: profile, worker
 * funds, banners and news, campaigns, currencies, Discord and mining bonuses. Each Raise method
 * invokes its event with a null sender and empty args, and does nothing when no handler is
 * attached.
 */
using System;

namespace JalsaVel.Event
{
    /// <summary>
    /// Raised by the polls after they store an answer; handlers run on the raising thread.
    /// </summary>
    public static class EventHelper
    {
        public static event EventHandler OnMeInfoRefreshed;
        public static event EventHandler OnWorkerRefreshed;
        public static event EventHandler OnBannersAndNewsRefreshed;
        public static event EventHandler OnCampaignsRefreshed;
        public static event EventHandler OnCurrencyRefreshed;
        public static event EventHandler OnDiscordRefreshed;
        public static event EventHandler OnMiningBonusesRefreshed;

        /// <summary>
        /// Also raised by the log-out actions after the profile is cleared. The args carry no data,
        /// so handlers must read what changed themselves.
        /// </summary>
        public static void RaiseOnMeInfoRefreshed() => OnMeInfoRefreshed?.Invoke(null, EventArgs.Empty);
        public static void RaiseOnWorkerRefreshed() => OnWorkerRefreshed?.Invoke(null, EventArgs.Empty);
        public static void RaiseOnBannersAndNewsRefreshed() => OnBannersAndNewsRefreshed?.Invoke(null, EventArgs.Empty);
        public static void RaiseOnCampaignsRefreshed() => OnCampaignsRefreshed?.Invoke(null, EventArgs.Empty);
        public static void RaiseOnCurrencyRefreshed() => OnCurrencyRefreshed?.Invoke(null, EventArgs.Empty);
        public static void RaiseOnDiscordRefreshed() => OnDiscordRefreshed?.Invoke(null, EventArgs.Empty);
        public static void RaiseOnMiningBonusesRefreshed() => OnMiningBonusesRefreshed?.Invoke(null, EventArgs.Empty);
    }
}
