/*
 * Fills the settings About page with translated headings and the running version, and shows a
 * release date and a numbered changelog only when the session's stored update has this same
 * version.
 */
using JalsaVel.Session;
using JalsaVel.Translation;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using TextBlock = JalsaVel.UI.Control.TextBlock;

namespace JalsaVel.Views.Settings
{
    public class SettingsAboutView : UserControl
    {
        public SettingsAboutView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each accessor searches for its control by name every time it is read.
        /// </summary>
        internal TextBlock about => this.FindControl<TextBlock>("about");
        internal TextBlock released => this.FindControl<TextBlock>("released");
        internal StackPanel recentChangesStack => this.FindControl<StackPanel>("recentChangesStack");
        internal TextBlock recentChanges => this.FindControl<TextBlock>("recentChanges");
        internal TextBlock changelog => this.FindControl<TextBlock>("changelog");
        internal TextBlock changelogLink => this.FindControl<TextBlock>("changelogLink");
        internal TextBlock usedLibraries => this.FindControl<TextBlock>("usedLibraries");
        internal TextBlock usedMiners => this.FindControl<TextBlock>("usedMiners");

        /// <summary>
        /// Markup loads first because every label set below is looked up by name in it. The
        /// changelog splits on "\r\n" and numbers each line, so "a\r\nb" becomes "#1 a" then "#2
        /// b".
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            refreshTranslation();
            about.Text = "JalsaVel " + SessionManager.SessionStorage.Version;
            if (SessionManager.SessionStorage.Channel != "release")
                about.Text += " " + SessionManager.SessionStorage.Channel;

            if (SessionManager.SessionStorage.Update != null &&
                SessionManager.SessionStorage.Update.Version == SessionManager.SessionStorage.Version)
            {
                released.Text = TranslationManager.T.View.Settings.Released + " " +
                                SessionManager.SessionStorage.Update.CreatedAt.ToShortDateString();
                if (SessionManager.SessionStorage.Update.Changelog != null)
                {
                    var lines = SessionManager.SessionStorage.Update.Changelog.Split(new[] {"\r\n"},
                        System.StringSplitOptions.None);
                    changelog.Text = "";
                    for (int i = 0; i < lines.Length; i++)
                    {
                        changelog.Text += $"#{i + 1} {lines[i]}";
                        if (i < lines.Length - 1) changelog.Text += "\r\n";
                    }
                }
            }
            else
            {
                hideChangelog();
            }
        }

        /// <summary>
        /// Runs when no stored update matches this version, and hides the release date and the
        /// recent-changes section.
        /// </summary>
        private void hideChangelog()
        {
            released.IsVisible = false;
            recentChangesStack.IsVisible = false;
        }

        /// <summary>
        /// Copies the current translation's strings into the four headings.
        /// </summary>
        private void refreshTranslation()
        {
            usedLibraries.Text = TranslationManager.T.View.Settings.UsedLibraries;
            usedMiners.Text = TranslationManager.T.View.Settings.UsedMiners;
            recentChanges.Text = TranslationManager.T.View.Settings.RecentChanges;
            changelogLink.Text = TranslationManager.T.Window.Changelog.ChangelogHistory;
        }
    }
}
