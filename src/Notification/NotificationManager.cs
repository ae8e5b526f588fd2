/*
 * Shows text in an information window on the UI thread, and pops up every stored notification
 * whose id is not yet in SeenNotifications, recording the id so it pops up once.
 */
using System.Collections.Generic;
using JalsaVel.Multithreading;
using JalsaVel.Session;
using JalsaVel.Translation;
using JalsaVel.Views;
using JalsaVel.Windows;

namespace JalsaVel.Notification
{
    public static class NotificationManager
    {
        public static void Show(string text)
        {
            MainThreadTask.Run(() =>
            {
                var window = new InformatonWindow(text, TranslationManager.T.Common.Close);
                // A dialog needs a shown owner; before the main window is shown the window opens alone.
                if (ViewManager.MainWindow.IsVisible)
                {
                    window.ShowDialog(ViewManager.MainWindow);
                }
                else
                {
                    window.Show();
                }
            });
        }

        public static void UpdatePushNotification()
        {
            var storage = SessionManager.SessionStorage;
            // A null list is replaced by an empty one, so every notification then counts as
            // unseen.
            if (storage.SeenNotifications == null)
            {
                storage.SeenNotifications = new List<string>();
            }

            foreach (var notification in storage.Notifications)
            {
                // Ids are added as they are shown, so a duplicate id further down Notifications is
                // not shown again.
                if (!storage.SeenNotifications.Contains(notification.Id))
                {
                    Show(notification.Body);
                    storage.SeenNotifications.Add(notification.Id);
                }
            }
        }
    }
}
