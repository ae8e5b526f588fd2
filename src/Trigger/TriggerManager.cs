/*
 * Runs the background polling loops for server status, currency rates, worker funds, campaigns,
 * news and banners, mining bonuses, notifications, Discord state, the diagnostic setting, update
 * info and account details. Results go into SessionManager.SessionStorage, and the code raises
 * EventHelper events or refreshes views. Init starts only the status task; each task's final
 * lambda starts the next ones, so the chain runs status, currencies, worker, then bonuses, news
 * and campaigns, then Discord, diagnostic and update. Most checks disable their task's failover
 * delay after a usable response and enable it otherwise.
 */
using JalsaVel.Api;
using JalsaVel.Api.Model;
using JalsaVel.Api.Model.Me;
using JalsaVel.Auth;
using JalsaVel.Configuration;
using JalsaVel.Event;
using JalsaVel.Mining;
using JalsaVel.Multithreading;
using JalsaVel.PlayAndEarn;
using JalsaVel.Session;
using JalsaVel.UI;
using JalsaVel.Util;
using JalsaVel.Views;
using System.Linq;

namespace JalsaVel.Trigger
{
    public static class TriggerManager
    {
        /// <summary>
        /// One task per poll, created when its step of the chain starts. Each field is assigned
        /// before Start, so the check methods can reach their own task to switch its failover
        /// delay.
        /// </summary>
        private static SimpleTask? checkingCurrenciesTask;
        private static SimpleTask? checkingWorkerTask;
        private static SimpleTask? checkingStatusTask;
        private static SimpleTask? checkingDiagnosticTask;
        private static SimpleTask? checkingNewsAndBannersTask;
        private static SimpleTask? checkingUpdateTask;
        private static SimpleTask? checkingCampaignTask;
        private static SimpleTask? checkingNotificatonTask;
        private static SimpleTask? checkingDiscordTask;
        private static SimpleTask? checkingMiningBonusesTask;
        private static SimpleTask? checkingMeInfoTask;

        public static void Init()
        {
            startCheckingStatus();
        }

        private static void startCheckingStatus()
        {
            // The status follow-up starts currency polling and, when the session is a user
            // session, account polling.
            checkingStatusTask = new SimpleTask("CHECKING_STATUS_TASK", () => checkStatus(), Timings.GETTING_STATUS, null, () =>
            {
                startCheckingCurrencies();
                if (SessionManager.SessionStorage.IsUser)
                    StartCheckingMeInfo();
            });
            checkingStatusTask.Start();
        }

        private static void startCheckingCurrencies()
        {
            checkingCurrenciesTask = new SimpleTask("CHECKING_CURRENCIES_TASK", () => checkCurrencies(), Timings.GETTING_CURRENCIES_RATES, null, () =>
            {
                startCheckingWorker();
            });
            checkingCurrenciesTask.Start();
        }

        private static void startCheckingWorker()
        {
            checkingWorkerTask = new SimpleTask("CHECKING_WORKER_TASK", () => checkWorker(), Timings.GETTING_WORKER, null, () => {
                // Together with the bonuses follow-up, this calls the news and campaign starters
                // twice; see the ??= in those starters.
                startCheckingMiningBonuses();
                startCheckingNewsAndBanners();
                startCheckingCampaigns();
            });
            checkingWorkerTask.Start();
        }

        private static void startCheckingMiningBonuses()
        {
            checkingMiningBonusesTask = new SimpleTask("CHECKING_MINING_BONUSES_TASK", () => checkMiningBonuses(), Timings.GETTING_MINING_BONUSES, null, () => {
                startCheckingNewsAndBanners();
                startCheckingCampaigns();
                startCheckingDiscord();
            });
            checkingMiningBonusesTask.Start();
        }

        private static void startCheckingNewsAndBanners()
        {
            // The worker and mining-bonuses callbacks both start it; the second Start reuses the task.
            checkingNewsAndBannersTask ??= new SimpleTask("CHECKING_NEWS_AND_BANNERS_TASK", () => checkNewsAndBanners(), Timings.GETTING_NEWS_AND_BANNERS_DELAY, null, () => {
            });
            checkingNewsAndBannersTask.Start();
        }

        private static void startCheckingDiscord()
        {
            checkingDiscordTask = new SimpleTask("CHECKING_DISCORD_TASK", () => checkDiscord(), Timings.GETTING_DISCORD, null, () => {
                startCheckingDiagnostic();
                // Notification polling starts only on Windows 10 as reported by
                // Diagnostic.IsWindows10. Elsewhere checkingNotificatonTask stays null and
                // RestartCheckingNotification does nothing.
                if (Diagnostic.IsWindows10())
                {
                    startCheckingNotifications();
                }
            });
            checkingDiscordTask.Start();
        }

        private static void startCheckingDiagnostic()
        {
            checkingDiagnosticTask = new SimpleTask("CHECKING_DIAGNOSTIC_TASK", () => checkDiagnostic(), Timings.GETTING_DIAGNOSTIC, null, () => {
                startCheckingUpdate();
            });
            checkingDiagnosticTask.Start();
        }

        private static void startCheckingUpdate()
        {
            // This is the last step of the chain, so it has no follow-up lambda. A non-200 reply
            // leaves the stored Update unchanged and, unlike the other checks, touches no failover
            // delay.
            checkingUpdateTask = new SimpleTask("CHECKING_UPDATE_TASK", () =>
             {
                 CustomResponse<UpdateResponse> updateResponse = ApiManager.GetUpdate();
                 if (updateResponse.StatusCode == 200)
                 {
                     SessionManager.SessionStorage.Update = updateResponse.Response.Data;
                     ViewManager.MainWindow.HandleUpdate();
                 }
             }, Timings.GETTING_UPDATE_DELAY);
            checkingUpdateTask.Start();
        }

        private static void startCheckingCampaigns()
        {
            // The worker and mining-bonuses callbacks both start it; the second Start reuses the task.
            checkingCampaignTask ??= new SimpleTask("CHECKING_CAMPAIGNS", () => checkCampaigns(), Timings.GETTING_CAMPAIGNS);
            checkingCampaignTask.Start();
        }

        private static void startCheckingNotifications()
        {
            checkingNotificatonTask = new SimpleTask("CHECKING_NOTIFICATION_TASKS", () => checkNotifications(), Timings.GETTING_NOTIFICATION);
            checkingNotificatonTask.SkipLoop();
            checkingNotificatonTask.Start();
        }

        public static void StartCheckingMeInfo()
        {
            // The null guard means repeated calls, from the status follow-up or from outside,
            // never create a second account task. StopCheckingInfo clears the field so that a
            // later call can start a fresh one.
            if (checkingMeInfoTask == null)
            {
                checkingMeInfoTask = new SimpleTask("CHECKING_ME_INFO_TASK", () => checkingMeInfo(), Timings.GETTING_ME_INFO);
                checkingMeInfoTask.Start();
            }
        }

        private static void checkWorker()
        {
            // A default user name, in any loaded language, gets zero funds without an API call.
            if (Translation.TranslationManager.IsDefaultUsername(ConfigManager.Config.Username))
            {
                SessionManager.SessionStorage.Worker = new Api.Model.Worker { CurrentFundsBtc = 0, CurrentFundsUsd = 0 };
            }
            else
            {
                CustomResponse<WorkerResponse> worker = ApiManager.GetWorker(ConfigManager.Config.Username, ConfigManager.Config.Machine);
                
                if (worker.StatusCode == 200)
                {
                    checkingWorkerTask?.DisableFailoverDelay();
                    SessionManager.SessionStorage.Worker = worker.Response.Data;
                }


                else
                {
                    // A 404 replaces the stored worker with zero funds, while other failures keep
                    // the previous worker value; both enable the failover delay.
                    if (worker.StatusCode == 404)
                    {
                        SessionManager.SessionStorage.Worker = new Api.Model.Worker { CurrentFundsBtc = 0, CurrentFundsUsd = 0 };
                    }
                    checkingWorkerTask?.EnableFailoverDelay();
                }
            }
            // Raised on every path, including the default-user and failed-request cases, so
            // listeners always see the current worker value.
            EventHelper.RaiseOnWorkerRefreshed();
        }

        private static void checkStatus()
        {
            CustomResponse<StatusResponse> status = ApiManager.GetStatus();
            if (status.StatusCode == 200)
            {
                checkingStatusTask?.DisableFailoverDelay();
                SessionManager.SessionStorage.Status = status.Response.Api;
                SessionManager.SessionStorage.MaintenanceUrl = status.Response.Url;
            }
            else
            {
                // Any non-200 reply marks the API Offline. The connection indicator is refreshed
                // on the main thread on both paths.
                checkingStatusTask?.EnableFailoverDelay();
                SessionManager.SessionStorage.Status = Session.Model.Status.Offline;
            }
            MainThreadTask.Run(() => ViewManager.MainWindow.RefreshConnectionStatus());
        }

        private static void checkDiagnostic()
        {
            CustomResponse<Api.Model.Diagnostic.DiagnosticResponse> diagnostic = ApiManager.GetDiagnostic();
            if (diagnostic.StatusCode == 200)
            {
                checkingDiagnosticTask?.DisableFailoverDelay();
                // The server's answer becomes the Diagnostic flag in the loaded config.
                ConfigManager.Config.Diagnostic = diagnostic.Response.Enabled;
            }
            else
            {
                checkingDiagnosticTask?.EnableFailoverDelay();
            }
        }

        private static void checkNewsAndBanners()
        {
            CustomResponse<Api.Model.BannersNews.BannersNewsResponse> banners = ApiManager.GetBanersNews();
            if (banners.StatusCode == 200)
            {
                checkingNewsAndBannersTask?.DisableFailoverDelay();
                // Banners lacking a ClickUrl are dropped; news items are stored as received.
                SessionManager.SessionStorage.Banners = banners.Response.Banners.Data.Where(b => b.ClickUrl != null).ToList();
                SessionManager.SessionStorage.News = banners.Response.News.Data;
                EventHelper.RaiseOnBannersAndNewsRefreshed();
            }
            else
            {
                checkingNewsAndBannersTask?.EnableFailoverDelay();
            }
        }

        private static void checkCampaigns()
        {
            CustomResponse<Api.Model.Campaigns.CampaignsResponse> campaignResponse = ApiManager.GetCampaigns();
            if (campaignResponse.StatusCode == 200)
            {
                checkingCampaignTask?.DisableFailoverDelay();
                SessionManager.SessionStorage.Campaigns = campaignResponse.Response.Data;

                // View work runs on the main thread: an open Play & Earn view reloads its
                // campaigns, otherwise the tooltip flag is set.
                MainThreadTask.Run(() =>
                {
                    PlayAndEarnView? view = ViewManager.MainWindow.GetPlayAndEarnView();
                    if (view != null)
                    {
                        view.RefreshCampaigns();
                    }
                    else
                    {
                        PlayAndEarnManager.TooltipVisible = true;
                    }
                });

                EventHelper.RaiseOnCampaignsRefreshed();
                // Unlike the view refresh above, the event and the ticker job are called directly
                // here, not through MainThreadTask.
                PlayAndEarnManager.ExcecuteTickerJob();
            }
            else if (campaignResponse.StatusCode == 422)
            {
                // A 422 reply marks that an update is needed, empties the campaign list, refreshes
                // any open view and stops polling. RestartCheckingCampaign starts it again and
                // clears the flag.
                SessionManager.SessionStorage.UpdateNeeded = true;
                SessionManager.SessionStorage.Campaigns = new System.Collections.Generic.List<Api.Model.Campaigns.Campaign>();
                MainThreadTask.Run(() => ViewManager.MainWindow.GetPlayAndEarnView()?.RefreshCampaigns());

                checkingCampaignTask!.Stop();
            }
            else
            {
                checkingCampaignTask?.EnableFailoverDelay();
            }
        }

        private static void checkCurrencies()
        {
            CustomResponse<CurrenciesResponse> currencies = ApiManager.GetCurrencies();
            if (currencies.StatusCode == 200)
            {
                SessionManager.SessionStorage.Currencies = currencies.Response.Data;
                CurrencyManager.RefreshCurrenciesParameters();
                // In AUTO benchmark mode, when miners are supported but none are enabled yet, the
                // calculator response picks the most profitable one to enable.
                if (ConfigManager.Benchmark.BenchmarkType == BenchmarkType.AUTO && MinerManager.SupportedMiners.Any() && !MinerManager.Miners.Any())
                {
                    MinerManager.EnableMostProfitableMinerFromCalculator(ApiManager.PostCalculator().Response);
                }

                MinerManager.ActivateMostProfitableMiners(false);
                MinerManager.RestartMinersWithoutPool();

                EventHelper.RaiseOnCurrencyRefreshed();

                // Even after fresh rates, the failover delay stays on while no miner is activated.
                if (MinerManager.Miners.Any(m => m.IsActivated))
                {
                    checkingCurrenciesTask?.DisableFailoverDelay();
                }
                else
                {
                    checkingCurrenciesTask?.EnableFailoverDelay();
                }
                MainThreadTask.Run(() => ViewManager.MainWindow.RefreshConnectionStatus());
            }
            else
            {
                checkingCurrenciesTask?.EnableFailoverDelay();
            }
        }

        public static void checkNotifications()
        {
            CustomResponse<Api.Model.Notification.NotificationResponse> notifications = ApiManager.GetNotification();
            if (notifications.StatusCode == 200)
            {
                checkingNotificatonTask?.DisableFailoverDelay();

                SessionManager.SessionStorage.Notifications = notifications.Response.Data;
                Notification.NotificationManager.UpdatePushNotification();
            }
            else if (notifications.StatusCode == 201)
            {
                // A 201 counts as success: the delay is reset, but the stored notifications and
                // the push notification are left as they are.
                checkingNotificatonTask?.DisableFailoverDelay();
            }
            else
            {
                checkingNotificatonTask?.EnableFailoverDelay();
            }
        }

        public static void checkDiscord()
        {
            CustomResponse<Api.Model.Discord.DiscordResponse> discordResponse = ApiManager.GetDiscord();
            if (discordResponse.StatusCode == 200)
            {
                checkingDiscordTask?.DisableFailoverDelay();

                SessionManager.SessionStorage.DiscordOnline = discordResponse.Response.Online;
                EventHelper.RaiseOnDiscordRefreshed();
            }
            else
            {
                checkingDiscordTask?.EnableFailoverDelay();
            }
        }

        private static void checkMiningBonuses()
        {
            CustomResponse<Api.Model.MiningBonuses.MiningBonusesResponse> miningBonusesResponse = ApiManager.GetMiningBonuses();
            if (miningBonusesResponse.StatusCode == 200)
            {
                checkingMiningBonusesTask?.DisableFailoverDelay();
                SessionManager.SessionStorage.MiningBonuses = miningBonusesResponse.Response.Data;
                EventHelper.RaiseOnMiningBonusesRefreshed();
            }
            else
            {
                checkingMiningBonusesTask?.EnableFailoverDelay();
            }
        }

        public static void checkingMeInfo()
        {
            CustomResponse<MeInfoResponse> response = ApiManager.GetMeInfo();
            if (response.StatusCode == 200)
            {
                checkingMeInfoTask?.DisableFailoverDelay();
                SessionManager.CacheMeInfo(response.Response.Data);
            }
            else if (response.StatusCode == 401)
            {
                // A 401 (Unauthorized) triggers the logout actions instead of a failover delay.
                AuthManager.DoLogOutActions();
            }
            else
            {
                checkingMeInfoTask?.EnableFailoverDelay();
            }
        }

        public static void StopCheckingInfo()
        {
            checkingMeInfoTask?.Stop();
            checkingMeInfoTask = null;
        }

        #region forcing restart

        /// <summary>
        /// Each of these acts only on a task that exists; a task whose step of the chain has not
        /// started yet is skipped silently.
        /// </summary>
        public static void RestartStatus()
        {
            checkingStatusTask?.ForceRestart();
        }

        public static void RestartCheckingWorker()
        {
            checkingWorkerTask?.ForceRestart();
        }

        public static void RestartCheckingCampaign()
        {
            // A task stopped by a 422 reply is started again rather than force-restarted.
            // UpdateNeeded is cleared even when the task was never created.
            if (checkingCampaignTask?.IsRunning ?? false)
            {
                checkingCampaignTask?.ForceRestart();
            }
            else
            {
                checkingCampaignTask?.Start();
            }

            SessionManager.SessionStorage.UpdateNeeded = false;
        }

        public static void RestartCheckingCurrencies()
        {
            checkingCurrenciesTask?.ForceRestart();
        }

        public static void RestartCheckingNewsAndBanners()
        {
            checkingNewsAndBannersTask?.ForceRestart();
        }

        public static void RestartCheckingNotification()
        {
            checkingNotificatonTask?.ForceRestart();
        }

        public static void RestartCheckingDiscord()
        {
            checkingDiscordTask?.ForceRestart();
        }

        public static void RestartCheckingUpdate()
        {
            checkingUpdateTask?.ForceRestart();
        }

        public static void RestartCheckingMiningBonuses()
        {
            checkingMiningBonusesTask?.ForceRestart();
        }

        public static void RestartMeInfo()
        {
            checkingMeInfoTask?.ForceRestart();
        }

        #endregion forcing restart

        #region reset timing

        public static void EnableFastCheckingWorker()
        {
            // The delay is changed only when it differs, so repeated calls don't restart the task.
            // A running task is force-restarted after the change, and a task not yet created is
            // left alone.
            if (checkingWorkerTask != null && checkingWorkerTask.GetDelay() != Timings.GETTING_WORKER_FAST)
            {
                checkingWorkerTask.SetDelay(Timings.GETTING_WORKER_FAST);
                if (checkingWorkerTask.IsRunning)
                {
                    checkingWorkerTask.ForceRestart();
                }
            }
        }

        #endregion reset timing
    }
}
