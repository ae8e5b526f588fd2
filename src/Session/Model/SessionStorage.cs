/*
 * Holds the process-wide session state exposed by SessionManager.SessionStorage: build info,
 * runtime flags, API responses, parsed arguments and cached lists. SessionManager.Init fills
 * Version, Channel, Arguments and Token, and restores MeInfo from the cache file when a token
 * exists. CacheMeInfo later replaces MeInfo. Every member is a plain settable property with no
 * checks, so objects and lists stay null until something assigns them.
 */
using JalsaVel.Api.Model;
using JalsaVel.Api.Model.Me;
using System;
using System.Collections.Generic;

namespace JalsaVel.Session.Model
{
    public class SessionStorage
    {
        public Status Status { get; set; }
        /// <summary>
        /// Set once in SessionManager.Init from VersionUtil, along with Channel.
        /// </summary>
        public string Version { get; set; }
        public string Channel { get; set; }
        public bool FirstRun { get; set; }

        /* STATE */
        public bool UpdateNeeded { get; set; }
        public bool StartAfterBenchmark { get; set; }
        public string CurrentPoolsHash { get; set; }
        public bool ChangeToFullBenchmark { get; set; }

        /* API RESPONSES */
        public MeInfo MeInfo { get; set; }
        public Api.Model.Update Update { get; set; }
        public Api.Model.Worker Worker { get; set; }

        /* ARGUMENTS */
        public Session.Model.Arguments Arguments { get; set; }

        /* CACHE */
        public List<Currency> Currencies { get; set; }
        public List<Api.Model.BannersNews.Banner> Banners { get; set; }
        public string FirstBannerUrl { get; set; }
        public List<Api.Model.BannersNews.News> News { get; set; }
        public List<Api.Model.Campaigns.Campaign> Campaigns { get; set; }
        public List<Api.Model.Notification.Notification> Notifications { get; set; }
        public List<string> SeenCampaigns { get; set; }
        public List<string> SeenNotifications { get; set; }

        public long DiscordOnline { get; set; }
        public List<Api.Model.MiningBonuses.MiningBonus> MiningBonuses { get; set; }
        public string MaintenanceUrl { get; set; }
        public string NanoMinerCudaDevices { get; set; }
        public string NanoMinerOpenCLDevices { get; set; }

        /// <summary>
        /// Filled from AuthManager.GetToken during Init, and left null if that call throws, because
        /// Init only logs the exception.
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// True only for a non-null, non-empty token; Init checks it before reading the MeInfo
        /// cache, so an empty token skips the cache.
        /// </summary>
        public bool IsUser => !string.IsNullOrEmpty(Token);

    }
}
