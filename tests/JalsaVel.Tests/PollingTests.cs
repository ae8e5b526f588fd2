/*
 * Exercises TriggerManager's private polling methods by reflection against the shared fixture
 * server, then checks what MainWindow and its views display. After each poll, check drains the
 * Avalonia dispatcher queue, so UI updates posted by the poll are applied before the asserts read
 * controls. Tests change api.State or wrap server routes and undo the change in finally, because
 * the fixture and the session storage are shared by every test in the class. Background polls
 * started through their start methods are awaited with waitFor and stopped through their
 * SimpleTask fields.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Pointer = Avalonia.Input.Pointer;
using System.Text.RegularExpressions;
using System.Threading;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Avalonia.Threading;
using JalsaVel.Adapter;
using JalsaVel.Analytics;
using JalsaVel.Api.Model;
using JalsaVel.Api.Model.Me;
using JalsaVel.Configuration;
using JalsaVel.Mining;
using JalsaVel.Multithreading;
using JalsaVel.Session;
using JalsaVel.Trigger;
using JalsaVel.UI.Control;
using JalsaVel.Util;
using JalsaVel.Util.Json;
using JalsaVel.Views;
using JalsaVel.Windows;
using Xunit;
using static JalsaVel.Translation.TranslationManager;

namespace JalsaVel.Tests
{
    /// <summary>
    /// The polls against the API stand-in: each calls TriggerManager's check (or starts its
    /// task), then runs the UI jobs and reads the views.
    /// </summary>
    public class PollingTests : IClassFixture<ApiServerFixture>
    {
        private readonly ApiServerFixture api;

        public PollingTests(ApiServerFixture api) => this.api = api;

        private static MainWindow window => ViewManager.MainWindow;

        private static Session.Model.SessionStorage storage => SessionManager.SessionStorage;

        /// <summary>
        /// Looks up a static method whether public or private. An unknown name yields null, so the
        /// Invoke in check throws.
        /// </summary>
        private static MethodInfo member(string name) =>
            typeof(TriggerManager).GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

        private static void check(string name)
        {
            member(name).Invoke(null, null);
            // RunJobs executes the work queued on the headless UI dispatcher. Without it, view
            // changes posted by the poll would not have happened yet when the asserts run.
            Dispatcher.UIThread.RunJobs();
        }

        /// <summary>
        /// Reads a private static SimpleTask field. It is null if the task was never created, hence
        /// the null-conditional Stop calls in the finally blocks.
        /// </summary>
        private static SimpleTask task(string field) =>
            (SimpleTask)typeof(TriggerManager).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

        /// <summary>
        /// Runs the dispatcher after switching so that window.view.Content holds the new view.
        /// IsType both asserts the type and returns the typed control.
        /// </summary>
        private static T show<T>(ViewManager.Views view) where T : Control
        {
            window.Show();
            ViewManager.SwitchView(view, runFirstWizard: false);
            Dispatcher.UIThread.RunJobs();
            return Assert.IsType<T>(window.view.Content);
        }

        private static void waitFor(Func<bool> condition) => Assert.True(TestEnv.WaitFor(condition));

        /// <summary>
        /// Adapters and miners are initialised only when empty, so state left by earlier tests is
        /// reused. The checkCurrencies call then activates a miner for the fetched currencies.
        /// </summary>
        private static void minedCurrency()
        {
            if (!AdapterManager.AllAdapters.Any())
                AdapterManager.Init();
            if (!MinerManager.SupportedMiners.Any())
                MinerManager.Init();
            check("checkCurrencies");
        }

        [AvaloniaFact]
        public void StatusConnectingOnlineMaintenanceOffline()
        {
            show<MainView>(ViewManager.Views.Main);
            // Setting Connecting directly and refreshing shows the status text without any network
            // call. The following checkStatus then replaces it with the server's answer.
            storage.Status = Session.Model.Status.Connecting;
            window.RefreshConnectionStatus();
            Assert.Equal(T.Common.Connecting, window.connectionStatus.Text);

            check("checkStatus");
            Assert.Equal(T.Common.Online, window.connectionStatus.Text);

            (api.State["api"], api.State["maintenanceUrl"]) = ("maintenance", "https://mining-app.example/maint-test");
            check("checkStatus");
            Assert.True(window.maintenance.IsVisible);
            Assert.Equal((T.Window.Main.MaintenanceTitle, T.Window.Main.MaintenanceBody), (window.maintenanceTitle.Text, window.maintenanceBody.Text));
            // Clicking the maintenance button opens the maintenance address. TestEnv.OpenedUrls
            // records it, and the wait checks for it there.
            window.maintenanceButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            waitFor(() => TestEnv.OpenedUrls().Contains("https://mining-app.example/maint-test"));
            api.State["api"] = "online";

            // An unreachable port turns the status Offline and hides the maintenance panel. The
            // finally restores the fixture port for the other tests.
            storage.Arguments.Port = "1";
            try
            {
                check("checkStatus");
                Assert.Equal(T.Common.Offline, window.connectionStatus.Text);
                Assert.False(window.maintenance.IsVisible);
            }
            finally
            {
                storage.Arguments.Port = api.Port.ToString();
            }
        }

        [AvaloniaFact]
        public void WorkerFundsShownDefaultUserNotAskedUnknownIsZero()
        {
            var main = show<MainView>(ViewManager.Views.Main);
            int asked = 0;
            var route = api.Server.Routes["GET /api/v1/worker"];
            // The wrapper counts every worker request and forwards it to the original route, which
            // is put back in finally.
            api.Server.Routes["GET /api/v1/worker"] = r => { asked++; return route(r); };
            var config = ConfigManager.Config;
            var (user, machine) = (config.Username, config.Machine);
            try
            {
                (config.Username, config.Machine) = ("alice", "alice-pc");
                check("checkWorker");
                Assert.Equal(("0.00012345 BTC", "7.89 USD"), (main.fundsBtc.Text, main.fundsUsd.Text));

                // An unknown username still gets a reply, and the funds shown fall to zero.
                config.Username = "nobody";
                check("checkWorker");
                Assert.Equal("0.00000000 BTC", main.fundsBtc.Text);

                // With the default benchmark username no request is made and the display shows
                // zero even though the stored worker has funds. The count of 2 comes from the two
                // earlier checks only.
                storage.Worker = new Worker { CurrentFundsBtc = 1 };
                config.Username = Constants.DefaultBenchmarkUsername;
                check("checkWorker");
                Assert.Equal("0.00000000 BTC", main.fundsBtc.Text);
                Assert.Equal(2, asked);
            }
            finally
            {
                api.Server.Routes["GET /api/v1/worker"] = route;
                (config.Username, config.Machine) = (user, machine);
            }
        }

        [AvaloniaFact]
        public void CurrenciesStoredAndMinedCurrencyShownWithIcon()
        {
            var main = show<MainView>(ViewManager.Views.Main);
            minedCurrency();

            // Currencies keep the server's order, and each rate is stored as received.
            Assert.Equal(new[] { "XMR", "ETC", "RVN" }, storage.Currencies.Select(c => c.Name));
            Assert.Equal(0.92, CurrencyManager.GetCurrency("XMR").Rate);
            Assert.Contains(MinerManager.Miners, m => m.IsActivated && m.Currency == "XMR" && m.Pool != null);
            Assert.True(main.cpuCurrency.IsVisible);
            Assert.Equal("XMR", main.cpuCurrencyName.Text);
            Assert.IsType<UI.Icon.Crypto.XMR>(main.cpuCurrencyIcon.Child);
        }

        [AvaloniaFact]
        public void MiningBonusActiveOrInactive()
        {
            var main = show<MainView>(ViewManager.Views.Main);
            minedCurrency();
            // bonus is a reference into the fixture state, so setting its active flag changes what
            // the server returns on the next poll.
            var bonus = api.State["miningBonuses"][0];
            try
            {
                check("checkMiningBonuses");
                Assert.Equal($"{T.View.Main.MiningBonus}: {T.View.Main.Active}", main.cpuMiningBonus.Text);
                bonus["active"] = false;
                check("checkMiningBonuses");
                Assert.Equal($"{T.View.Main.MiningBonus}: {T.View.Main.Inactive}", main.cpuMiningBonus.Text);
            }
            finally
            {
                bonus["active"] = true;
            }
        }

        [AvaloniaFact]
        public void FirstBannerWithClickAddressShownAndOpened()
        {
            // A shown MainView's news rotation could tick between the poll and the redraw of its
            // dots, so the poll runs while another view is shown.
            show<PlayAndEarnView>(ViewManager.Views.PlayAndEarn);
            check("checkNewsAndBanners");
            var main = show<MainView>(ViewManager.Views.Main);

            Assert.Equal("https://mining-app.example/promo", Assert.Single(storage.Banners).ClickUrl);
            Assert.Equal(api.Url("/files/banner.png"), main.banner.ImageUrl);
            // The image loads asynchronously after ImageUrl is set, so Source stays null until the
            // download completes.
            waitFor(() => main.banner.Source != null);
            Assert.True(main.news.IsVisible);

            // A left-button press on the banner must open its click address, which TestEnv
            // records.
            main.banner.RaiseEvent(new PointerPressedEventArgs(main.banner, new Pointer(Pointer.GetNextFreeId(), PointerType.Mouse, true),
                main.banner, default, 0, new PointerPointProperties(RawInputModifiers.None, PointerUpdateKind.LeftButtonPressed), KeyModifiers.None));
            waitFor(() => TestEnv.OpenedUrls().Contains("https://mining-app.example/promo"));

            // An older address that loads slower than the newer one must not replace its image.
            var (files, shown) = (api.Server.Routes["GET /files/*"], main.banner.Source);
            // The late address answers after 300 ms with the banner bytes. Every other file
            // request goes to the saved route.
            api.Server.Routes["GET /files/*"] = r =>
            {
                if (r.Http.Url.AbsolutePath != "/files/late.png")
                    return files(r);
                Thread.Sleep(300);
                return new ApiServer.Reply { Body = File.ReadAllBytes(Path.Combine(api.Server.FilesFolder, "banner.png")), ContentType = "image/png" };
            };
            try
            {
                // The slow request starts first, and the fast one replaces it straight away.
                main.banner.ImageUrl = api.Url("/files/late.png");
                main.banner.ImageUrl = api.Url("/files/banner.png");
                // Waiting for Source to differ from the first image catches the fast load.
                waitFor(() => main.banner.Source != shown);
                var newer = main.banner.Source;
                // For two seconds the image must stay the newer one, well after the 300 ms reply
                // to the late request has arrived.
                Assert.False(TestEnv.WaitFor(() => main.banner.Source != newer, 2));
            }
            finally
            {
                api.Server.Routes["GET /files/*"] = files;
            }
        }

        [AvaloniaFact]
        public void DiscordCountInFooter()
        {
            var main = show<MainView>(ViewManager.Views.Main);
            check("checkDiscord");
            // The counter is inside the main view's SocialFooter, found among its logical
            // descendants.
            Assert.Equal("1342", main.GetLogicalDescendants().OfType<SocialFooter>().Single().discordOnlineCounter.Text);
        }

        [AvaloniaFact]
        public void CampaignsTooltipWhileHiddenThenListedWithIconsAndCooldown()
        {
            show<MainView>(ViewManager.Views.Main);
            check("checkCampaigns");
            // The tooltip appears after the campaigns poll while MainView is shown, and opening
            // the play-and-earn view hides it.
            Assert.True(window.newTaskToolTip.IsVisible);

            var view = show<PlayAndEarnView>(ViewManager.Views.PlayAndEarn);
            Assert.False(window.newTaskToolTip.IsVisible);
            // Each row's logical descendants are collected once so that the icon and text checks
            // below can search them.
            var rows = view.campaignsList.Children.Select(r => r.GetLogicalDescendants().ToList()).ToList();
            var t = T.View.PlayAndEarn;
            Assert.Equal(4, rows.Count);
            Assert.False(view.emptyList.IsVisible);
            Assert.Contains(rows[0], c => c is UI.Icon.Platform.Android);
            Assert.Contains(rows[0], c => c is UI.Icon.Platform.IOS);
            Assert.Contains(rows[0], c => c is Avalonia.Controls.TextBlock b && b.Text == t.Available);
            Assert.Contains(rows[1], c => c is UI.Icon.Status.InProgress);
            Assert.Contains(rows[2], c => c is UI.Icon.Status.Done);
            // The remaining minutes depend on the clock at run time, so only the hour is fixed and
            // the minutes match any digits.
            Assert.Contains(rows[2], c => c is Avalonia.Controls.TextBlock b && Regex.IsMatch(b.Text ?? "", $"^{Regex.Escape(t.AvailableIn)} 1 {Regex.Escape(t.HoursAbbr)} \\d+ {Regex.Escape(t.MinutesAbbr)}$"));
            Assert.Contains(rows[3], c => c is UI.Icon.Status.Canceled);
            Assert.Contains(rows[3], c => c is UI.Icon.Platform.Gh);
        }

        [AvaloniaFact]
        public void Campaigns422EmptiesListShowsAppTooOldAndStopsUntilRefresh()
        {
            var view = show<PlayAndEarnView>(ViewManager.Views.PlayAndEarn);
            // A minimum version above the app's own makes the campaigns request fail. The task
            // sets UpdateNeeded and stops on its own.
            api.State["minimumCampaignVersion"] = "999.0.0";
            try
            {
                member("startCheckingCampaigns").Invoke(null, null);
                // The wait needs both the flag and the stopped task, and the dispatcher run
                // afterwards applies the view changes queued before it stopped.
                waitFor(() => storage.UpdateNeeded && !task("checkingCampaignTask").IsRunning);
                Dispatcher.UIThread.RunJobs();
                Assert.Empty(view.campaignsList.Children);
                Assert.True(view.appTooOld.IsVisible && view.emptyList.IsVisible);

                api.State["minimumCampaignVersion"] = "1.0.0";
                // After the minimum version is lowered, the refresh button fetches again, the four
                // rows return and the too-old message goes.
                view.refresh.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                waitFor(() => view.campaignsList.Children.Count == 4);
                Assert.False(view.appTooOld.IsVisible);

                // A second start, as the mining-bonuses callback makes, leaves one task that Stop stops.
                var first = task("checkingCampaignTask");
                member("startCheckingCampaigns").Invoke(null, null);
                task("checkingCampaignTask").Stop();
                // Stopping the task held in the field also stops the one from the first start, so
                // no second loop is left running.
                Assert.False(first.IsRunning);
            }
            finally
            {
                api.State["minimumCampaignVersion"] = "1.0.0";
                task("checkingCampaignTask")?.Stop();
            }
        }

        [AvaloniaFact]
        public void NewerUpdateShowsBanner()
        {
            show<MainView>(ViewManager.Views.Main);
            // The version is set well above the app's own, so the update banner must appear and
            // carry that version in its text.
            api.State["update"]["version"] = "99.0.0";
            try
            {
                member("startCheckingUpdate").Invoke(null, null);
                waitFor(() => window.updateBanner.IsVisible);
                Assert.Contains("99.0.0", window.updateText.Text);
            }
            finally
            {
                // The update check runs as a background task, so it is stopped before the version
                // is reset.
                task("checkingUpdateTask")?.Stop();
                api.State["update"]["version"] = "1.0.0";
            }
        }

        [AvaloniaFact]
        public void AnalyticsReachServerOnlyWhileDiagnosticEnabled()
        {
            int before = api.Server.AnalyticsCount;
            // With diagnostics off, the news event must not reach the server.
            api.State["diagnostic"] = false;
            check("checkDiagnostic");
            Assert.False(ConfigManager.Config.Diagnostic);
            AnalyticsManager.SendEvent(AnalyticsManager.AnalyticsEvent.news);

            api.State["diagnostic"] = true;
            check("checkDiagnostic");
            AnalyticsManager.SendEvent(AnalyticsManager.AnalyticsEvent.discord);
            waitFor(() => api.Server.AnalyticsCount > before);
            // The pause lets any late analytics request arrive. A count of exactly one more then
            // shows the earlier event was neither sent nor queued for later.
            Thread.Sleep(300);
            Assert.Equal(before + 1, api.Server.AnalyticsCount);
        }

        [AvaloniaFact]
        public void MeInfoCachedForSignedInUserAndShown()
        {
            var main = show<MainView>(ViewManager.Views.Main);
            (storage.Token, storage.MeInfo) = ("token-bob", null);
            try
            {
                check("checkingMeInfo");
                // The reply is written to the cache file as well as shown, and the finally deletes
                // that file so later runs start without it.
                Assert.Equal("bob@mining-app.example", JsonUtil.Deserialize<MeInfo>(File.ReadAllText(Constants.MeInfoCache)).Email);
                Assert.Equal("bob@mining-app.example", main.email.Text);
                Assert.True(main.user.IsVisible);
            }
            finally
            {
                (storage.Token, storage.MeInfo) = (null, null);
                File.Delete(Constants.MeInfoCache);
            }
        }

        [AvaloniaFact]
        public void UnseenNotificationShownOnce()
        {
            show<MainView>(ViewManager.Views.Main);
            // Clearing the seen list makes the server's notification count as unseen. Polling
            // twice must still open only one window, because the first poll marks it seen.
            storage.SeenNotifications = null;
            check("checkNotifications");
            check("checkNotifications");

            var shown = window.OwnedWindows.OfType<InformatonWindow>().Where(w => w.text.Text == "Your weekly mining summary is ready.").ToList();
            Assert.Single(shown);
            shown[0].Close();
        }
    }
}
