/*
 * Shows a first-run setup panel that loads its XAML, fills translated labels, and pre-fills user
 * name, device name and auto-start mining from the config. It hides the user-name field when the
 * session already has a user. Clicking next writes the edited values back, marks the wizard done,
 * saves the config and switches to the main view, or to the downloading view when the miner-file
 * check fails.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using JalsaVel.Configuration;
using JalsaVel.Mining;
using JalsaVel.Session;
using JalsaVel.Translation;

namespace JalsaVel.Views 
{
    public class FirstRunWizardView : Avalonia.Controls.UserControl
    {
        public FirstRunWizardView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each property searches the control tree by name on every read, so it returns a control
        /// only after the XAML has been loaded.
        /// </summary>
        internal UI.Control.Image image => this.FindControl<UI.Control.Image>("image");
        internal UI.Control.TextBlock firstRunWizardHeader => this.FindControl<UI.Control.TextBlock>("firstRunWizardHeader");
        internal UI.Control.TextBox username => this.FindControl<UI.Control.TextBox>("username");
        internal UI.Control.TextBlock usernameInfo => this.FindControl<UI.Control.TextBlock>("usernameInfo");
        internal UI.Control.TextBox machine => this.FindControl<UI.Control.TextBox>("machine");
        internal UI.Control.TextBlock machineInfo => this.FindControl<UI.Control.TextBlock>("machineInfo");
        internal CheckBox autoStartMining => this.FindControl<CheckBox>("autoStartMining");
        internal Button next => this.FindControl<Button>("next");

        /// <summary>
        /// Loading must come first because the translation step and the pre-fill both read controls
        /// through the lookups above.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            RefreshTranslation();
            
            username.Text = ConfigManager.Config.Username;
            machine.Text = ConfigManager.Config.Machine;
            autoStartMining.IsChecked = ConfigManager.Config.AutoStartMining;

            if (SessionManager.SessionStorage.IsUser)
            {
                username.IsVisible = usernameInfo.IsVisible = false;
            }
        }

        private void RefreshTranslation()
        {
            username.Header = TranslationManager.T.Common.UserName;
            machine.Header = TranslationManager.T.Common.DeviceName;
            usernameInfo.Text = TranslationManager.T.ToolTip.InfoUsername; 
            machineInfo.Text = TranslationManager.T.ToolTip.InfoMachine; 
            autoStartMining.Content = TranslationManager.T.View.Settings.AutoStartMining;
            next.Content = TranslationManager.T.Common.Next;
            firstRunWizardHeader.Text = TranslationManager.T.View.FirstRunWizard.FirstRunWizardHeader;
        }

        private void Next_Clicked(object sender, RoutedEventArgs e)
        {
            ConfigManager.Config.Username = username.Text;
            ConfigManager.Config.Machine = machine.Text;
            // IsChecked is a nullable bool, so an indeterminate (null) state is stored as false.
            ConfigManager.Config.AutoStartMining = autoStartMining.IsChecked == true;

            // The flag is set before saving so that it is written out together with the edited
            // values.
            ConfigManager.Config.FirstRunWizardDone = true;
            ConfigManager.SaveConfig();
            
            // Both branches pass the UserChanged event and differ only in the target view.
            if (MinerManager.AreAllMinersFilesAvailable(false))
            {
                ViewManager.SwitchView(ViewManager.Views.Main, ViewManager.Events.UserChanged);
            }
            else
            {
                ViewManager.SwitchView(ViewManager.Views.Downloading, ViewManager.Events.UserChanged);
            }
        }
    }
}
