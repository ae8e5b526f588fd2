/*
 * Decides which screen fills the main window and builds it. ShowFirstView picks the starting
 * screen from the saved configuration: the licence first, then either the main screen or the
 * download screen. Every later change goes through SwitchView, which may turn the request into the
 * first-run wizard, builds a fresh control with createView and hands it to the one MainWindow.
 */
using Avalonia.Controls;
using JalsaVel.Configuration;
using JalsaVel.Log;
using JalsaVel.Mining;
using JalsaVel.Trigger;
using JalsaVel.Windows;

namespace JalsaVel.Views
{
    /// <summary>
    /// Puts one view at a time into the main window; every switch creates the view anew.
    /// </summary>
    public static class ViewManager
    {
        public enum Views
        {
            License, Auth, FirstRunWizard, Downloading, Main, PlayAndEarn, Settings
        }

        public enum Events
        {
            UserChanged
        }

        /// <summary>
        /// Created on the first read of MainWindow, so every switch after that targets the same
        /// window.
        /// </summary>
        private static MainWindow mainWindow;

        public static MainWindow MainWindow => mainWindow ??= new MainWindow();

        public static void ShowFirstView()
        {
            // The licence view skips the wizard check, so it is never replaced by the wizard while
            // the licence is unaccepted.
            if (!ConfigManager.Config.License)
            {
                SwitchView(Views.License, runFirstWizard: false);
                return;
            }

            // With mining disabled, the miner files are not checked and the main view follows
            // directly. The downloading view appears only when mining is enabled and some miner
            // files are missing.
            if (!ConfigManager.Config.MiningEnabled || MinerManager.AreAllMinersFilesAvailable(showUI: false))
            {
                SwitchView(Views.Main, runFirstWizard: true);
            }
            else
            {
                SwitchView(Views.Downloading, runFirstWizard: true);
            }
        }

        /// <summary>
        /// Until the wizard is done, any view but Auth (which comes before it) is replaced by the wizard.
        /// </summary>
        public static void SwitchView(Views view, bool runFirstWizard)
        {
            if (runFirstWizard && !ConfigManager.Config.FirstRunWizardDone && view != Views.Auth)
            {
                view = Views.FirstRunWizard;
            }

            LogManager.Debug("Switching view to " + view);
            MainWindow.ShowView(view, createView(view));
        }

        /// <summary>
        /// Skips the wizard check. Of the events, only UserChanged does more than switch: it
        /// restarts the trigger checking worker after the new view is in place.
        /// </summary>
        public static void SwitchView(Views view, Events e)
        {
            SwitchView(view, runFirstWizard: false);

            if (e == Events.UserChanged)
            {
                TriggerManager.RestartCheckingWorker();
            }
        }

        /// <summary>
        /// Each call builds a new instance, so no state from an earlier visit to a view survives a
        /// switch.
        /// </summary>
        private static Control createView(Views view)
        {
            switch (view)
            {
                case Views.License:
                    return new LicenseView();
                case Views.Auth:
                    return new AuthView();
                case Views.FirstRunWizard:
                    return new FirstRunWizardView();
                case Views.Downloading:
                    return new DownloadingView();
                case Views.PlayAndEarn:
                    return new PlayAndEarnView();
                case Views.Settings:
                    return new SettingsView();
                // Main shares its branch with default, so any value outside the enumeration also
                // gives the main view.
                case Views.Main:
                default:
                    return new MainView();
            }
        }
    }
}
