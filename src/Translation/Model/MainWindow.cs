/*
 * Main window strings: update prompt and install button, feedback, a three-part maintenance notice
 * and a mail confirmation prompt.
 */
namespace JalsaVel.Translation.Model
{
    public class MainWindow
    {
        public string UpdateAvaliable { get; set; }
        public string Install { get; set; }
        public string Feedback { get; set; }
        public string MaintenanceTitle { get; set; }
        public string MaintenanceBody { get; set; }
        public string MaintenanceButton { get; set; }
        public string ConfirmMail { get; set; }
    }
}
