/*
 * Two strings for the tray icon menu: the notification toggle and show-application.
 */
namespace JalsaVel.Translation.Model
{
    public class NotifyIcon
    {
        public string DisableNotifications { get; set; }
        public string ShowApplication { get; set; }
    }
}
