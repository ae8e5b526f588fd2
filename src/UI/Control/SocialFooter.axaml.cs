/*
 * A footer of social links. Each press sends an analytics event and then opens the matching link.
 * While the footer is in the visual tree, it listens for Discord refresh events and shows the
 * online count from session storage, updating the text on the main thread. Leaving the tree
 * removes that handler from the shared event. setEventIcon and setEventGrid add hover colour
 * changes.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using JalsaVel.Analytics;
using JalsaVel.Event;
using JalsaVel.Multithreading;
using JalsaVel.Process;
using JalsaVel.Resources;
using JalsaVel.Session;
using JalsaVel.Util;

namespace JalsaVel.UI.Control
{
    public partial class SocialFooter : UserControl
    {
        public SocialFooter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Refreshing right after subscribing shows a count already in session storage without
        /// waiting for the next event.
        /// </summary>
        private void SocialFooter_AttachedToVisualTree(object sender, VisualTreeAttachmentEventArgs e)
        {
            EventHelper.OnDiscordRefreshed += onDiscordRefreshed;
            refreshDiscord();
        }

        private void SocialFooter_DetachedFromVisualTree(object sender, VisualTreeAttachmentEventArgs e)
        {
            // This balances the attach subscription. Without it, a removed footer would keep
            // receiving refreshes, and re-attaching would add a second handler.
            EventHelper.OnDiscordRefreshed -= onDiscordRefreshed;
        }

        /// <summary>
        /// All four link handlers follow the same order: analytics first, then the URL is opened.
        /// </summary>
        private void Twitter_PointerPressed(object sender, PointerPressedEventArgs e)
        {
            AnalyticsManager.SendEvent(AnalyticsManager.AnalyticsEvent.twitter);
            ProcessHandler.OpenUrl(LinksUtil.GetLink(LinksUtil.Twitter));
        }

        private void Discord_PointerPressed(object sender, PointerPressedEventArgs e)
        {
            AnalyticsManager.SendEvent(AnalyticsManager.AnalyticsEvent.discord);
            ProcessHandler.OpenUrl(LinksUtil.GetLink(LinksUtil.Discord));
        }

        private void Facebook_PointerPressed(object sender, PointerPressedEventArgs e)
        {
            AnalyticsManager.SendEvent(AnalyticsManager.AnalyticsEvent.facebook);
            ProcessHandler.OpenUrl(LinksUtil.GetLink(LinksUtil.Facebook));
        }

        private void Telegram_PointerPressed(object sender, PointerPressedEventArgs e)
        {
            AnalyticsManager.SendEvent(AnalyticsManager.AnalyticsEvent.telegram);
            ProcessHandler.OpenUrl(LinksUtil.GetLink(LinksUtil.Telegram));
        }

        private void refreshDiscord()
        {
            // A count of zero or less shows "..." as a placeholder; for example, 0 gives "..." and
            // 42 gives "42".
            if (SessionManager.SessionStorage.DiscordOnline > 0)
                discordOnlineCounter.Text = SessionManager.SessionStorage.DiscordOnline.ToString();
            else
                discordOnlineCounter.Text = "...";
        }

        private void onDiscordRefreshed(object sender, EventArgs e)
        {
            // Posted through MainThreadTask so the text block is only changed from the UI thread.
            MainThreadTask.Run(() => { refreshDiscord(); });
        }
        
        /// <summary>
        /// Entering the icon switches it to the text colour, and leaving restores the dark colour.
        /// Each call adds another pair of handlers.
        /// </summary>
        public void setEventIcon(Icon icon)
        {
            icon.PointerEntered += (s, e) =>
            {
                icon.Color = ResourceManager.AppColor.Text;
            };

            icon.PointerExited += (s, e) =>
            {
                icon.Color = ResourceManager.AppColor.TextDark;
            };
        }

        public void setEventGrid()
        {

            // Hovering anywhere over the Discord grid recolours both its icon and its border
            // together.
            discord.PointerEntered += (s, e) =>
            {
                discordIcon.Color = ResourceManager.AppColor.Text;
                discordBorder.Color = ResourceManager.AppColor.Text;
            };

            discord.PointerExited += (s, e) =>
            {
                discordIcon.Color = ResourceManager.AppColor.TextDark;
                discordBorder.Color = ResourceManager.AppColor.TextDark;
            };
        }

        /// <summary>
        /// Each of these looks up the named control from the loaded XAML on every access.
        /// </summary>
        internal TextBlock findUs => this.FindControl<TextBlock>("findUs");

        internal Icon telegram => this.FindControl<Icon>("telegram");

        internal Icon facebook => this.FindControl<Icon>("facebook");

        internal Icon twitter => this.FindControl<Icon>("twitter");

        internal Grid discord => this.FindControl<Grid>("discord");

        internal Border discordBorder => this.FindControl<Border>("discordBorder");

        internal TextBlock discordOnline => this.FindControl<TextBlock>("discordOnline");

        internal TextBlock discordOnlineCounter => this.FindControl<TextBlock>("discordOnlineCounter");

        internal Icon discordIcon => this.FindControl<Icon>("discordIcon");
    }
}
