/*
 * Drives the application's views headlessly through ViewManager and its main window, pressing
 * buttons by raising Click events and reading the view the window currently holds. Saved settings
 * are checked by reading the config file back from disk, so a test proves a click persisted the
 * change and did not only alter the in-memory Config. Every test shares the single TestEnv data
 * folder, ConfigManager.Config and ViewManager.MainWindow, so each first sets the flags it depends
 * on (licence, wizard, language, token, mining) and several restore shared state in finally
 * blocks. Dialogs are found among the main window's owned windows by their text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.Threading;
using JalsaVel.Api.Model;
using JalsaVel.Configuration;
using JalsaVel.Mining;
using JalsaVel.Notification;
using JalsaVel.Resources;
using JalsaVel.Session;
using JalsaVel.Translation;
using JalsaVel.Util;
using JalsaVel.Util.Json;
using JalsaVel.Views;
using JalsaVel.Views.Settings;
using JalsaVel.Windows;
using Xunit;

namespace JalsaVel.Tests
{
    public class ViewsTests
    {
        /// <summary>
        /// The content of the main window's view host, i.e. the view being shown.
        /// </summary>
        private static object shown => ViewManager.MainWindow.view.Content;

        /// <summary>
        /// Runs the button's click handlers as a user click would, without pointer input or layout.
        /// </summary>
        private static void click(Button button) => button.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

        /// <summary>
        /// Reads the file on disk, not ConfigManager.Config, so only saved values count.
        /// </summary>
        private static Config saved() => JsonUtil.Deserialize<Config>(File.ReadAllText(Constants.ConfigFile));

        /// <summary>
        /// Matching on the text lets a test find its own dialog even if others are open.
        /// </summary>
        private static InformatonWindow[] dialogs(string text) =>
            ViewManager.MainWindow.OwnedWindows.OfType<InformatonWindow>().Where(w => w.text.Text == text).ToArray();

        [AvaloniaFact]
        public void StartOnFreshDataFolderOpensMainWindowOnLicence()
        {
            TestEnv.Init();
            var dataHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // Pointing the variable at an empty folder and re-initialising ConfigManager gives a
            // first-run config; the finally restores both so later tests see the shared folder
            // again.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(TestEnv.Root, "fresh"));
            try
            {
                ConfigManager.Init();
                var desktop = new ClassicDesktopStyleApplicationLifetime();
                App.ShowMainWindow(desktop);
                // The lifetime shows its main window when it starts.
                desktop.MainWindow.Show();

                Assert.Same(ViewManager.MainWindow, desktop.MainWindow);
                Assert.IsType<LicenseView>(shown);
                // Navigation stays hidden while the licence is shown.
                Assert.False(ViewManager.MainWindow.navigation.IsVisible);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dataHome);
                ConfigManager.Init();
            }
        }

        [AvaloniaFact]
        public void LicenceTranslatesAndFirstRunAcceptGoesToSignIn()
        {
            TestEnv.Init();
            var config = ConfigManager.Config;
            (config.License, config.FirstRunWizardDone, config.Lang) = (false, false, "en");
            // With the benchmark default as user name, accepting is expected to replace it with
            // the translated default user (checked below).
            config.Username = Constants.DefaultBenchmarkUsername;
            ViewManager.ShowFirstView();
            var view = Assert.IsType<LicenseView>(shown);
            Assert.Equal(ResourceManager.GetTerms("en"), view.license.Text);
            var english = ViewManager.MainWindow.settingsButton.Text;

            // Picking a language in the list takes effect at once: terms, the accept button and
            // the main window's settings button all change before accept is pressed.
            view.language.SelectedItem = TranslationManager.GetLanguageTranslation("pl");

            Assert.Equal(ResourceManager.GetTerms("pl"), view.license.Text);
            Assert.Equal(TranslationManager.T.Common.Accept, view.accept.Content);
            Assert.Equal(TranslationManager.T.Common.Settings, ViewManager.MainWindow.settingsButton.Text);
            Assert.NotEqual(english, ViewManager.MainWindow.settingsButton.Text);

            click(view.accept);

            Assert.True(saved().License);
            // T is Polish at this point, so the saved name is the Polish default user.
            Assert.Equal(TranslationManager.T.Common.DefaultUser, saved().Username);
            Assert.IsType<AuthView>(shown);
            // Only the in-memory language is reset; the saved file keeps its value until the next
            // save.
            config.Lang = "en";
        }

        [AvaloniaFact]
        public void LicenceAcceptAfterWizardGoesToMainWhenMiningIsOff()
        {
            TestEnv.Init();
            (ConfigManager.Config.FirstRunWizardDone, ConfigManager.Config.MiningEnabled) = (true, false);
            // With the wizard done and mining off, accepting the licence leads to the main view.
            ViewManager.SwitchView(ViewManager.Views.License, runFirstWizard: false);

            click(((LicenseView)shown).accept);

            Assert.IsType<MainView>(shown);
        }

        [AvaloniaFact]
        public void WizardNextSavesUserDeviceAndAutoStart()
        {
            TestEnv.Init();
            // No token means not signed in, so the wizard shows the user name field.
            SessionManager.SessionStorage.Token = null;
            ConfigManager.Config.FirstRunWizardDone = false;
            ViewManager.SwitchView(ViewManager.Views.Main, runFirstWizard: true);
            var wizard = Assert.IsType<FirstRunWizardView>(shown);
            Assert.True(wizard.username.IsVisible);
            (wizard.username.Text, wizard.machine.Text, wizard.autoStartMining.IsChecked) = ("alice", "rig1", true);

            click(wizard.next);

            var config = saved();
            Assert.Equal(("alice", "rig1", true, true), (config.Username, config.Machine, config.AutoStartMining, config.FirstRunWizardDone));
            // Which view follows depends on whether the miner files exist on this machine; if any
            // are missing the download view is shown.
            Assert.IsType(MinerManager.AreAllMinersFilesAvailable(false) ? typeof(MainView) : typeof(DownloadingView), shown);

            // A downloading view goes on after it is replaced, so it is left only at its end.
            TestEnv.WaitFor(() => !(shown is DownloadingView downloading) || downloading.tryAgain.IsVisible, 15);
        }

        [AvaloniaFact]
        public void WizardHidesUserFieldForSignedInUser()
        {
            TestEnv.Init();
            // Any non-null token counts as signed in for the wizard.
            SessionManager.SessionStorage.Token = "token";
            try
            {
                Assert.False(new FirstRunWizardView().username.IsVisible);
            }
            finally
            {
                SessionManager.SessionStorage.Token = null;
            }
        }

        [AvaloniaFact]
        public void SwitchViewRunsWizardFirstExceptForSignIn()
        {
            TestEnv.Init();
            ConfigManager.Config.FirstRunWizardDone = false;

            // While the wizard is pending every target but sign-in is replaced by the wizard, with
            // navigation hidden; skipping the wizard shows the view and navigation.
            ViewManager.SwitchView(ViewManager.Views.Settings, runFirstWizard: true);
            Assert.IsType<FirstRunWizardView>(shown);
            Assert.False(ViewManager.MainWindow.navigation.IsVisible);

            ViewManager.SwitchView(ViewManager.Views.Auth, runFirstWizard: true);
            Assert.IsType<AuthView>(shown);

            ViewManager.SwitchView(ViewManager.Views.Settings, runFirstWizard: false);
            Assert.IsType<SettingsView>(shown);
            Assert.True(ViewManager.MainWindow.navigation.IsVisible);
        }

        [AvaloniaFact]
        public void AboutShowsReleaseAndChangelogOnlyForRunningVersion()
        {
            TestEnv.Init();
            var storage = SessionManager.SessionStorage;
            var channel = storage.Channel;
            var date = new DateTime(2024, 5, 6);
            // An update whose version equals the running one supplies the release date and
            // changelog; CRLF-separated lines are shown numbered as "#1", "#2".
            storage.Update = new Update { Version = storage.Version, CreatedAt = date, Changelog = "Faster start\r\nFixes" };
            storage.Channel = "beta";
            try
            {
                ViewManager.SwitchView(ViewManager.Views.Settings, runFirstWizard: false);
                var about = ((SettingsView)shown).aboutView;
                Assert.Equal("JalsaVel " + storage.Version + " beta", about.about.Text);
                Assert.True(about.released.IsVisible);
                Assert.Equal(TranslationManager.T.View.Settings.Released + " " + date.ToShortDateString(), about.released.Text);
                Assert.Equal("#1 Faster start\r\n#2 Fixes", about.changelog.Text);

                // A different version hides the date and recent changes; a new view is built so it
                // reads the changed update.
                storage.Update.Version = "0.0.1";
                about = new SettingsAboutView();
                Assert.False(about.released.IsVisible);
                Assert.False(about.recentChangesStack.IsVisible);
            }
            finally
            {
                (storage.Channel, storage.Update) = (channel, null);
            }
        }

        [AvaloniaFact]
        public void InformationDialogShowsTextAndItsButtonClosesIt()
        {
            TestEnv.Init();
            // The window is shown first, since dialogs are looked up among its owned windows.
            ViewManager.MainWindow.Show();

            NotificationManager.Show("Disk full");
            // Running the pending UI jobs lets the dialog appear before it is looked up, and after
            // the click lets it close.
            Dispatcher.UIThread.RunJobs();

            var dialog = Assert.Single(dialogs("Disk full"));
            Assert.Equal(TranslationManager.T.Common.Close, dialog.button.Content);
            click(dialog.button);
            Dispatcher.UIThread.RunJobs();
            Assert.False(dialog.IsVisible);
            Assert.Empty(dialogs("Disk full"));
        }
    }
}
