using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using JalsaVel.Auth;
using JalsaVel.Configuration;
using JalsaVel.Mining;
using JalsaVel.Multithreading;
using JalsaVel.Translation;

namespace JalsaVel.Views
{
    /// <summary>
    /// Sign-in screen: log in or register in the browser, or go on without an account.
    /// </summary>
    public class AuthView : UserControl
    {
        public AuthView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            logInHeader.Text = TranslationManager.T.View.Auth.LogIn;
            astroText.Text = TranslationManager.T.View.Auth.AstroText;
            logIn.Content = TranslationManager.T.View.Auth.LogIn;
            noAccount.Text = TranslationManager.T.View.Auth.NoAccount;
            register.Content = TranslationManager.T.View.Auth.Register;
            skipLogIn.Content = TranslationManager.T.View.Auth.SkipLogIn;
        }

        private void LogIn_Click(object sender, RoutedEventArgs e)
        {
            startSignIn(register: false);
        }

        private void Register_Click(object sender, RoutedEventArgs e)
        {
            startSignIn(register: true);
        }

        private void SkipLogIn_Click(object sender, RoutedEventArgs e)
        {
            AuthManager.CancelSignIn();
            goOn();
        }

        private void startSignIn(bool register)
        {
            logIn.IsEnabled = false;
            this.register.IsEnabled = false;
            status.Text = register ? TranslationManager.T.View.Auth.RegisterInit : TranslationManager.T.View.Auth.LogInInit;
            AuthManager.SignIn(register, step => MainThreadTask.Run(() => showStep(step, register)));
        }

        private void showStep(AuthManager.SignInStep step, bool register)
        {
            var texts = TranslationManager.T.View.Auth;
            switch (step)
            {
                case AuthManager.SignInStep.GoToBrowser:
                    status.Text = register ? texts.RegisterGoToBrowser : texts.LogInGoToBrowser;
                    return;
                case AuthManager.SignInStep.CheckingProfile:
                    status.Text = texts.CheckingProfile;
                    return;
                case AuthManager.SignInStep.SignedIn:
                    goOn();
                    return;
                case AuthManager.SignInStep.Refused:
                    status.Text = register ? texts.RegisterFailed : texts.LogInFailed;
                    break;
                case AuthManager.SignInStep.Expired:
                    status.Text = texts.Expired;
                    break;
                case AuthManager.SignInStep.CheckingProfileFailed:
                    status.Text = texts.CheckingProfileFailed;
                    break;
                default:
                    status.Text = texts.SomethingWrong;
                    break;
            }
            logIn.IsEnabled = true;
            this.register.IsEnabled = true;
        }

        /// <summary>
        /// As the licence view's Accept: the wizard first on a first run, else Main, or Downloading when
        /// miner files are missing.
        /// </summary>
        private void goOn()
        {
            if (ConfigManager.Config.MiningEnabled && !MinerManager.AreAllMinersFilesAvailable(showUI: false))
            {
                ViewManager.SwitchView(ViewManager.Views.Downloading, runFirstWizard: true);
                return;
            }
            ViewManager.SwitchView(ViewManager.Views.Main, runFirstWizard: true);
        }

        internal JalsaVel.UI.Control.TextBlock logInHeader => this.FindControl<JalsaVel.UI.Control.TextBlock>("logInHeader");

        internal JalsaVel.UI.Control.TextBlock astroText => this.FindControl<JalsaVel.UI.Control.TextBlock>("astroText");

        internal Button logIn => this.FindControl<Button>("logIn");

        internal JalsaVel.UI.Control.TextBlock noAccount => this.FindControl<JalsaVel.UI.Control.TextBlock>("noAccount");

        internal Button register => this.FindControl<Button>("register");

        internal Button skipLogIn => this.FindControl<Button>("skipLogIn");

        internal JalsaVel.UI.Control.TextBlock status => this.FindControl<JalsaVel.UI.Control.TextBlock>("status");
    }
}
