/*
 * Drives sign-in end to end in a headless window against the shared API server. A button click
 * makes the program open an /auth/ session page, and the test approves or refuses that session by
 * posting to the page. The assertions then follow the view switch, the token and me-info files,
 * SessionStorage and the private me-info polling task. Tests that sign in call DoLogOutActions in
 * finally, even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.Threading;
using JalsaVel.Api.Model.Me;
using JalsaVel.Auth;
using JalsaVel.Configuration;
using JalsaVel.Session;
using JalsaVel.Trigger;
using JalsaVel.Util;
using JalsaVel.Util.Json;
using JalsaVel.Views;
using Xunit;
using static JalsaVel.Translation.TranslationManager;

namespace JalsaVel.Tests
{
    public class AuthTests : IClassFixture<ApiServerFixture>
    {
        private readonly ApiServerFixture api;

        public AuthTests(ApiServerFixture api) => this.api = api;

        /// <summary>
        /// Static, so session pages opened by earlier tests of the class are never taken for a new
        /// one.
        /// </summary>
        private static readonly HashSet<string> sessions = new HashSet<string>();

        private static object shown => ViewManager.MainWindow.view.Content;

        /// <summary>
        /// Private polling task of TriggerManager, read by reflection; null means me-info is not
        /// being polled.
        /// </summary>
        private static object meInfoTask => typeof(TriggerManager).GetField("checkingMeInfoTask", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

        private static void waitFor(Func<bool> condition) => Assert.True(TestEnv.WaitFor(condition));

        /// <summary>
        /// Shows the sign-in view with the wizard done or not and mining off.
        /// </summary>
        private static AuthView auth(bool wizardDone)
        {
            (ConfigManager.Config.FirstRunWizardDone, ConfigManager.Config.MiningEnabled) = (wizardDone, false);
            ViewManager.MainWindow.Show();
            // The wizard flag set above decides what a finished sign-in shows: FirstRunWizardView
            // when the wizard is not done, MainView when it is.
            ViewManager.SwitchView(ViewManager.Views.Auth, runFirstWizard: true);
            return Assert.IsType<AuthView>(shown);
        }

        /// <summary>
        /// Clicks the button and returns the session page the browser was asked to open.
        /// </summary>
        private static string openSession(Button button)
        {
            // The browser is started without waiting, so an earlier session's page may be written late.
            button.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            // A URL counts as new when it is an auth page not yet in sessions; First takes the
            // earliest such URL.
            bool isNew(string u) => u.Contains("/auth/") && !sessions.Contains(u);
            waitFor(() => TestEnv.OpenedUrls().Any(isNew));
            var url = TestEnv.OpenedUrls().First(isNew);
            sessions.Add(url);
            return url;
        }

        private static void post(string url, string field = "", string value = "")
        {
            using var client = new HttpClient();
            // With the defaults this sends one empty field, which is what the refuse post below
            // uses.
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { [field] = value });
            // The server must accept the post, and Result blocks until it answers.
            Assert.True(client.PostAsync(url, form).Result.IsSuccessStatusCode);
        }

        [AvaloniaFact]
        public void LogInSavesTokenAndProfileThenWizardAndNextStartReadsThem()
        {
            var view = auth(wizardDone: false);
            try
            {
                string page = openSession(view.logIn);
                Assert.False(view.logIn.IsEnabled);
                waitFor(() => view.status.Text == T.View.Auth.LogInGoToBrowser);
                // The approved user decides the saved data: the token file below holds token-
                // followed by the posted user name.
                post(page + "/approve", "user", "alice");

                // The wizard is not done here, so a finished sign-in shows FirstRunWizardView
                // rather than MainView.
                waitFor(() => shown is FirstRunWizardView);
                Assert.Equal("token-alice", File.ReadAllText(Constants.TokenFile));
                Assert.Equal("alice@mining-app.example", JsonUtil.Deserialize<MeInfo>(File.ReadAllText(Constants.MeInfoCache)).Email);
                Assert.NotNull(meInfoTask);

                // Token and MeInfo are cleared so SessionManager.Init must read them back from the
                // files written above. Arguments are saved and put back because they carry the
                // fixture's API address and port.
                var (arguments, storage) = (SessionManager.SessionStorage.Arguments, SessionManager.SessionStorage);
                (storage.Token, storage.MeInfo) = (null, null);
                SessionManager.Init();
                storage.Arguments = arguments;
                Assert.Equal(("token-alice", "alice"), (storage.Token, storage.MeInfo?.Username));
                // A known user makes the wizard hide its username field.
                Assert.False(new FirstRunWizardView().username.IsVisible);
            }
            finally
            {
                // Signs out even when an assertion fails, so the saved token does not carry over
                // to the next test.
                AuthManager.DoLogOutActions();
            }
        }

        [AvaloniaFact]
        public void RegisterAddsUserAndGoesToMain()
        {
            var view = auth(wizardDone: true);
            try
            {
                post(openSession(view.register) + "/approve", "email", "carol@mining-app.example");
                waitFor(() => shown is MainView);
                // RunJobs runs queued UI work so the email field is filled before it is read.
                Dispatcher.UIThread.RunJobs();
                Assert.Equal("carol@mining-app.example", ((MainView)shown).email.Text);
            }
            finally
            {
                AuthManager.DoLogOutActions();
            }
        }

        [AvaloniaFact]
        public void SkipGoesOnWithoutTokenOrMeInfoPolling()
        {
            var view = auth(wizardDone: true);
            // Skipping must reach MainView with the user panel hidden, no token file, no user in
            // storage and no polling task.
            view.skipLogIn.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            Dispatcher.UIThread.RunJobs();
            Assert.False(((MainView)shown).user.IsVisible);
            Assert.False(File.Exists(Constants.TokenFile) || SessionManager.SessionStorage.IsUser);
            Assert.Null(meInfoTask);
        }

        [AvaloniaFact]
        public void ExpiredAndRefusedSessionsLeaveViewToTryAgain()
        {
            var view = auth(wizardDone: true);
            // Zero sign-in seconds in the server state make the next session expire at once; the
            // change applies from the next request.
            api.State["signInSeconds"] = 0.0;
            openSession(view.logIn);
            waitFor(() => view.status.Text == T.View.Auth.Expired);
            Assert.True(view.logIn.IsEnabled);

            // Removing the key brings back the normal session length for the refused attempt.
            api.State.Remove("signInSeconds");
            post(openSession(view.logIn) + "/refuse");
            waitFor(() => view.status.Text == T.View.Auth.LogInFailed);
            Assert.True(view.logIn.IsEnabled && view.register.IsEnabled);
            // A refusal keeps the same auth view shown, with both buttons usable and no user
            // signed in.
            Assert.Same(view, shown);
            Assert.False(SessionManager.SessionStorage.IsUser);
        }

        [AvaloniaFact]
        public void LogOutButtonAndMeInfo401SignOut()
        {
            auth(wizardDone: true);
            // Passing runFirstWizard false shows MainView directly.
            ViewManager.SwitchView(ViewManager.Views.Main, runFirstWizard: false);
            var main = Assert.IsType<MainView>(shown);
            void signedIn()
            {
                // Sign-in is set up by hand: the token is written to both file and storage, then
                // polling fetches me-info, which shows the user panel and writes the cache.
                File.WriteAllText(Constants.TokenFile, "token-bob");
                SessionManager.SessionStorage.Token = "token-bob";
                TriggerManager.StartCheckingMeInfo();
                waitFor(() => main.user.IsVisible && File.Exists(Constants.MeInfoCache));
            }
            void signedOut()
            {
                // RunJobs first lets the sign-out reach the UI; it must remove both files, stop
                // polling and hide the user panel.
                Dispatcher.UIThread.RunJobs();
                Assert.False(File.Exists(Constants.TokenFile) || File.Exists(Constants.MeInfoCache));
                Assert.Null(meInfoTask);
                Assert.False(main.user.IsVisible);
            }

            signedIn();
            main.logOut.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            signedOut();

            signedIn();
            // A token the server does not know makes this direct poll get a 401, which must sign
            // out just as the button does.
            SessionManager.SessionStorage.Token = "token-unknown";
            TriggerManager.checkingMeInfo();
            signedOut();
        }
    }
}
