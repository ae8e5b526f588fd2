/*
 * Shows the license terms with a language picker and records the user's acceptance before moving
 * on. The XAML must load before the labels are translated and the language list is filled, because
 * the control accessors look up named controls. Accepting sets the license flag, may replace the
 * username, saves the config, and picks the next view from the wizard and mining settings.
 * Changing the language writes its ISO code to the config and retranslates this view and the main
 * window.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using System.Collections.ObjectModel;
using JalsaVel.Configuration;
using JalsaVel.Mining;
using JalsaVel.Resources;
using JalsaVel.Translation;

namespace JalsaVel.Views
{
    public class LicenseView : UserControl
    {
        public LicenseView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            
            RefreshTranslation();

            // Fill languages
            language.ItemsSource = new ObservableCollection<string>(TranslationManager.GetAvailableTranslations());
            language.SelectedItem = TranslationManager.GetLanguageTranslation(ConfigManager.Config.Lang);
        }

        private void Accept_Click(object sender, RoutedEventArgs e)
        {
            ConfigManager.Config.License = true;
            // A default username is swapped for the translated default of the language chosen
            // here.
            if(TranslationManager.IsDefaultUsername(ConfigManager.Config.Username))
            {
                ConfigManager.Config.Username = TranslationManager.T.Common.DefaultUser;
            }
            ConfigManager.SaveConfig();

            if (ConfigManager.Config.FirstRunWizardDone) // if wizard was done, we skip it, but still need to check mining packages.
            {
                // If mining is off, or every miner file is already present (checked without UI),
                // the user goes to Main; otherwise Downloading fetches the files first.
                if(!ConfigManager.Config.MiningEnabled || MinerManager.AreAllMinersFilesAvailable(showUI: false))
                {
                    ViewManager.SwitchView(ViewManager.Views.Main, runFirstWizard: true);
                    return;
                }

                ViewManager.SwitchView(ViewManager.Views.Downloading, runFirstWizard: true);
                return;
            }
            // When the wizard hasn't been done yet, the user is sent to Auth.
            ViewManager.SwitchView(ViewManager.Views.Auth, runFirstWizard: true);
        }

        private void Language_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected display name is mapped back to an ISO code; the language is only saved
            // to disk when Accept calls SaveConfig.
            ConfigManager.Config.Lang = TranslationManager.GetLanguageISO(language.SelectedItem.ToString());
            RefreshTranslation();
            ViewManager.MainWindow.RefreshTranslation();
        }

        private void RefreshTranslation()
        {
            language.PlaceholderText = TranslationManager.T.Common.Language;
            accept.Content = TranslationManager.T.Common.Accept;
            license.Text = ResourceManager.GetTerms(ConfigManager.Config.Lang);
            licenseHeader.Text = TranslationManager.T.View.Licence.LicenseHeader;
        }

        /// <summary>
        /// Each accessor calls FindControl on every access instead of caching the control.
        /// </summary>
        internal JalsaVel.UI.Control.TextBlock licenseHeader => this.FindControl<JalsaVel.UI.Control.TextBlock>("licenseHeader");

        internal JalsaVel.UI.Control.TextBlock license => this.FindControl<JalsaVel.UI.Control.TextBlock>("license");

        internal Button accept => this.FindControl<Button>("accept");

        internal ComboBox language => this.FindControl<ComboBox>("language");

        internal JalsaVel.UI.Control.Image image => this.FindControl<JalsaVel.UI.Control.Image>("image");
    }
}
