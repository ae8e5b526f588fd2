/*
 * Main window: a content area that holds whatever control ViewManager passes to ShowView, a
 * navigation bar whose three buttons switch views through ViewManager, and maintenance and update
 * banners fed by SessionManager's session storage. RefreshTranslation sets every translated text
 * and then refreshes the connection status and the update banner. It runs once during
 * construction, after the XAML is loaded, and is public so it can run again. Update notices that
 * arrive on another thread go through MainThreadTask before the banner is touched.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using JalsaVel.Multithreading;
using JalsaVel.PlayAndEarn;
using JalsaVel.Process;
using JalsaVel.Session;
using JalsaVel.Session.Model;
using JalsaVel.Translation;
using JalsaVel.UI.Control;
using JalsaVel.Views;

namespace JalsaVel.Windows
{
    /// <summary>
    /// Shows one view at a time, with the navigation bar on the views reached after the start,
    /// the connection status, and the maintenance and update banners.
    /// </summary>
    public class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These properties search for their control by name on every access, so they work only
        /// after AvaloniaXamlLoader.Load has run in InitializeComponent.
        /// </summary>
        internal Avalonia.Controls.Grid navigation => this.FindControl<Avalonia.Controls.Grid>("navigation");
        internal ImageButton mainButton => this.FindControl<ImageButton>("mainButton");
        internal ImageButton playAndEarnButton => this.FindControl<ImageButton>("playAndEarnButton");
        internal ImageButton settingsButton => this.FindControl<ImageButton>("settingsButton");
        internal StaticToolTip newTaskToolTip => this.FindControl<StaticToolTip>("newTaskToolTip");
        internal JalsaVel.UI.Control.TextBlock connectionStatus => this.FindControl<JalsaVel.UI.Control.TextBlock>("connectionStatus");
        internal ContentControl view => this.FindControl<ContentControl>("view");
        internal JalsaVel.UI.Control.Grid maintenance => this.FindControl<JalsaVel.UI.Control.Grid>("maintenance");
        internal JalsaVel.UI.Control.TextBlock maintenanceTitle => this.FindControl<JalsaVel.UI.Control.TextBlock>("maintenanceTitle");
        internal JalsaVel.UI.Control.TextBlock maintenanceBody => this.FindControl<JalsaVel.UI.Control.TextBlock>("maintenanceBody");
        internal Button maintenanceButton => this.FindControl<Button>("maintenanceButton");
        internal JalsaVel.UI.Control.Grid updateBanner => this.FindControl<JalsaVel.UI.Control.Grid>("updateBanner");
        internal JalsaVel.UI.Control.TextBlock updateText => this.FindControl<JalsaVel.UI.Control.TextBlock>("updateText");
        internal Button install => this.FindControl<Button>("install");

        /// <summary>
        /// The layout must load before the named controls are reached. The navigation handlers pass
        /// runFirstWizard false, so a button click always shows the chosen view and never the
        /// wizard.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            Icon = new WindowIcon(JalsaVel.Resources.ResourceManager.GetIconBitmapStream());
            Title = App.Name;

            mainButton.button.Click += (s, e) => ViewManager.SwitchView(ViewManager.Views.Main, runFirstWizard: false);
            playAndEarnButton.button.Click += (s, e) => ViewManager.SwitchView(ViewManager.Views.PlayAndEarn, runFirstWizard: false);
            settingsButton.button.Click += (s, e) => ViewManager.SwitchView(ViewManager.Views.Settings, runFirstWizard: false);

            RefreshTranslation();
        }

        /// <summary>
        /// The new control replaces the old one outright. The tooltip visibility is read again on
        /// every switch because it is only refreshed on request.
        /// </summary>
        internal void ShowView(ViewManager.Views shown, Control control)
        {
            view.Content = control;
            // The views of the start (licence, sign-in, wizard, downloading) come without navigation.
            navigation.IsVisible = shown == ViewManager.Views.Main || shown == ViewManager.Views.PlayAndEarn ||
                                   shown == ViewManager.Views.Settings;
            RefreshToolTip();
        }

        /// <summary>
        /// Returns null whenever another view is showing, because the as cast fails instead of
        /// throwing.
        /// </summary>
        public PlayAndEarnView GetPlayAndEarnView()
        {
            return view.Content as PlayAndEarnView;
        }

        public void RefreshToolTip()
        {
            newTaskToolTip.IsVisible = PlayAndEarnManager.TooltipVisible;
        }

        public void RefreshTranslation()
        {
            mainButton.Text = TranslationManager.T.View.Main.Dashboard;
            playAndEarnButton.Text = TranslationManager.T.View.Main.PlayAndEarn;
            settingsButton.Text = TranslationManager.T.Common.Settings;
            newTaskToolTip.Text = TranslationManager.T.ToolTip.NewTaskAvailable;
            maintenanceTitle.Text = TranslationManager.T.Window.Main.MaintenanceTitle;
            maintenanceBody.Text = TranslationManager.T.Window.Main.MaintenanceBody;
            maintenanceButton.Content = TranslationManager.T.Window.Main.MaintenanceButton;
            install.Content = TranslationManager.T.Window.Main.Install;

            RefreshConnectionStatus();
            refreshUpdate();
        }

        /// <summary>
        /// Maintenance hides the status line and shows the maintenance panel instead. Every other
        /// status does the reverse.
        /// </summary>
        public void RefreshConnectionStatus()
        {
            var status = SessionManager.SessionStorage.Status;

            maintenance.IsVisible = status == Status.Maintenance;
            connectionStatus.IsVisible = status != Status.Maintenance;
            // Only the three listed statuses set text. Maintenance needs none because the line is
            // hidden, and any other value leaves the previous text in place.
            switch (status)
            {
                case Status.Online:
                    connectionStatus.Text = TranslationManager.T.Common.Online;
                    break;
                case Status.Offline:
                    connectionStatus.Text = TranslationManager.T.Common.Offline;
                    break;
                case Status.Connecting:
                    connectionStatus.Text = TranslationManager.T.Common.Connecting;
                    break;
            }
        }

        /// <summary>
        /// Called from the update poll's thread.
        /// </summary>
        public void HandleUpdate()
        {
            // refreshUpdate changes controls, so it goes through MainThreadTask.Run rather than
            // running on the calling thread.
            MainThreadTask.Run(refreshUpdate);
        }

        private void refreshUpdate()
        {
            var update = SessionManager.SessionStorage.Update;
            // Shown only when an update exists and its version string differs from the stored
            // Version. For example, "1.3.0" against "1.2.0" shows the banner, and equal strings
            // hide it.
            updateBanner.IsVisible = update != null && update.Version != SessionManager.SessionStorage.Version;
            if (updateBanner.IsVisible)
            {
                // The text is written only while the banner is visible, so a hidden banner keeps
                // its last text.
                updateText.Text = TranslationManager.T.Window.Main.UpdateAvaliable + " " + update.Version;
            }
        }

        private void MaintenanceButton_Click(object sender, RoutedEventArgs e)
        {
            ProcessHandler.OpenUrl(SessionManager.SessionStorage.MaintenanceUrl);
        }

        private void Install_Click(object sender, RoutedEventArgs e)
        {
            // The address is read at click time, so it follows whatever Update holds when the
            // button is pressed.
            ProcessHandler.OpenUrl(SessionManager.SessionStorage.Update.Url);
        }
    }
}
