/*
 * Groups ten view text models, so view text is read as Translation.View.X.Y, for example
 * Translation.View.Auth.LogIn.
 */
namespace JalsaVel.Translation.Model
{
    public class View
    {
        public MainView Main { get; set; }
        public LicenceView Licence { get; set; }
        public FirstRunWizardView FirstRunWizard { get; set; }
        public LowPerformanceInfoView LowPerformanceInfo { get; set; }
        public InfoView Info { get; set; }
        public DownloadingView Downloading { get; set; }
        public SettingsView Settings { get; set; }
        public BenchmarkView Benchmark { get; set; }
        public PlayAndEarnView PlayAndEarn { get; set; }
        public AuthView Auth { get; set; }
    }
}
