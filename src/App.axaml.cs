/*
 * Starts the desktop application. After the XAML loads, it initializes the managers in dependency
 * order, sets and shows the main window, then starts the triggers. With any lifetime other than a
 * classic desktop one, only the base completion runs.
 */
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using JalsaVel.Adapter;
using JalsaVel.Configuration;
using JalsaVel.Log;
using JalsaVel.Mining;
using JalsaVel.Session;
using JalsaVel.Translation;
using JalsaVel.Trigger;
using JalsaVel.Views;

namespace JalsaVel
{
    public class App : Application
    {
        public static new string Name => "JalsaVel";

        public override void Initialize()
        {
            AvaloniaXamlLoader.Load(this);
        }

        public override void OnFrameworkInitializationCompleted()
        {
            if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            {
                // Order matters here. Logging reads the session's arguments, and the miners read
                // the detected adapters and the benchmark config, so those are set up first.
                SessionManager.Init();
                LogManager.Init();
                ConfigManager.Init();
                TranslationManager.Init();
                AdapterManager.Init();
                AdapterManager.LogSupportedAdapters();
                MinerManager.Init();

                ShowMainWindow(desktop);

                TriggerManager.Init();
            }

            base.OnFrameworkInitializationCompleted();
        }

        /// <summary>
        /// The lifetime shows its MainWindow once this start has returned.
        /// </summary>
        internal static void ShowMainWindow(IClassicDesktopStyleApplicationLifetime desktop)
        {
            desktop.MainWindow = ViewManager.MainWindow;
            ViewManager.ShowFirstView();
        }
    }
}
