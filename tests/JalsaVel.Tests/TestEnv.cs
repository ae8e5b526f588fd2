using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Headless;
using Avalonia.Threading;
using JalsaVel.Configuration;
using JalsaVel.Log;
using JalsaVel.Session;
using JalsaVel.Translation;
using JalsaVel.Views;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(JalsaVel.Tests.TestEnv))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalsaVel.Tests
{
    /// <summary>
    /// One data folder and one set of managers for the whole run, as the program starts them.
    /// </summary>
    public static class TestEnv
    {
        private static bool initialized;

        public static string Root { get; } = Path.Combine(Path.GetTempPath(), "jalsavel-tests-" + Guid.NewGuid().ToString("N"));

        private static string openedUrlsFile => Path.Combine(Root, "opened.txt");

        public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());

        public static void Init()
        {
            if (initialized)
                return;
            initialized = true;

            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            // The browser is a script that records what it was asked to open.
            var bin = Directory.CreateDirectory(Path.Combine(Root, "bin")).FullName;
            File.WriteAllText(Path.Combine(bin, "xdg-open"), $"#!/bin/sh\necho \"$1\" >> '{openedUrlsFile}'\n");
            File.SetUnixFileMode(Path.Combine(bin, "xdg-open"), (UnixFileMode)0x1ED);
            Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));

            SessionManager.Init();
            LogManager.Init();
            ConfigManager.Init();
            TranslationManager.Init();
        }

        /// <summary>
        /// The terms are accepted as a user does, through the licence view's button (UI thread).
        /// </summary>
        public static void AcceptLicence()
        {
            Init();
            if (!ConfigManager.Config.License)
                new LicenseView().accept.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        }

        /// <summary>
        /// Runs the UI jobs until the condition holds or the seconds pass, and says whether it holds.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int seconds = 10)
        {
            // The condition is asked once a turn: a dialog check closes what it finds.
            var end = DateTime.Now.AddSeconds(seconds);
            bool result;
            while (!(result = condition()) && DateTime.Now < end)
            {
                Thread.Sleep(20);
                Dispatcher.UIThread.RunJobs();
            }
            return result;
        }

        public static List<string> OpenedUrls() => File.Exists(openedUrlsFile) ? File.ReadAllLines(openedUrlsFile).ToList() : new List<string>();
    }
}
