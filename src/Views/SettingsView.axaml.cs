/*
 * Settings screen: loads its XAML layout, then puts translated text into the header and the About
 * tab's title.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using JalsaVel.Translation;
using JalsaVel.Views.Settings;

namespace JalsaVel.Views
{
    public class SettingsView : UserControl
    {
        public SettingsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each lookup runs by name on every access, so it needs the layout loaded first.
        /// </summary>
        internal UI.Control.TextBlock settingsHeader => this.FindControl<UI.Control.TextBlock>("settingsHeader");
        internal TabItem about => this.FindControl<TabItem>("about");
        internal SettingsAboutView aboutView => this.FindControl<SettingsAboutView>("aboutView");

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            settingsHeader.Text = TranslationManager.T.Common.Settings;
            about.Header = TranslationManager.T.View.Settings.About;
        }
    }
}
