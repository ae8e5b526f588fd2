using System;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using JalsaVel.Api.Model.Campaigns;
using JalsaVel.PlayAndEarn;
using JalsaVel.Resources;
using JalsaVel.Session;
using JalsaVel.Translation;
using JalsaVel.Trigger;

namespace JalsaVel.Views
{
    /// <summary>
    /// The campaign list: name, award, platforms, status and the time left of a cooldown.
    /// </summary>
    public class PlayAndEarnView : UserControl
    {
        public PlayAndEarnView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }

        private void PlayAndEarnView_AttachedToVisualTree(object sender, VisualTreeAttachmentEventArgs e)
        {
            // The view is shown: the "new task" tooltip has done its job.
            PlayAndEarnManager.TooltipVisible = false;
            RefreshCampaigns();
        }

        public void RefreshCampaigns()
        {
            Translation.Model.PlayAndEarnView t = TranslationManager.T.View.PlayAndEarn;
            header.Text = t.PlayAndEarnHeader;
            refresh.Content = t.RefreshCampaigns;
            noElements.Text = t.NoElements;
            appTooOld.Text = t.AppTooOld;
            appTooOld.IsVisible = SessionManager.SessionStorage.UpdateNeeded;

            var campaigns = SessionManager.SessionStorage.Campaigns ?? new System.Collections.Generic.List<Campaign>();
            campaignsList.Children.Clear();
            foreach (Campaign campaign in campaigns)
            {
                campaignsList.Children.Add(createRow(campaign, t));
            }
            emptyList.IsVisible = campaigns.Count == 0;
        }

        private Control createRow(Campaign campaign, Translation.Model.PlayAndEarnView t)
        {
            var grid = new Grid { ColumnDefinitions = new ColumnDefinitions("*,160,170,200"), Margin = new Thickness(16, 10) };

            grid.Children.Add(text(campaign.Name, ResourceManager.AppColor.Text, 0));
            grid.Children.Add(text(campaign.Award, ResourceManager.AppColor.Green, 1));

            var platforms = new StackPanel { Orientation = Orientation.Horizontal, VerticalAlignment = VerticalAlignment.Center };
            foreach (string platform in campaign.Platforms ?? Enumerable.Empty<string>())
            {
                Control icon = platformIcon(platform);
                if (icon != null)
                    platforms.Children.Add(icon);
            }
            Grid.SetColumn(platforms, 2);
            grid.Children.Add(platforms);

            var status = new StackPanel { Orientation = Orientation.Horizontal, VerticalAlignment = VerticalAlignment.Center };
            var (statusIcon, statusText) = statusOf(campaign.Status, t);
            if (statusIcon != null)
                status.Children.Add(statusIcon);
            var statusTexts = new StackPanel { Margin = new Thickness(6, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };
            statusTexts.Children.Add(text(statusText, ResourceManager.AppColor.Text, 0));
            string cooldown = cooldownText(campaign.AvailableAt, t);
            if (cooldown != null)
                statusTexts.Children.Add(text(cooldown, ResourceManager.AppColor.TextDark, 0));
            status.Children.Add(statusTexts);
            Grid.SetColumn(status, 3);
            grid.Children.Add(status);

            var row = new JalsaVel.UI.Control.Border { Color = ResourceManager.AppColor.BackgroundAccent, CornerRadius = new CornerRadius(4) };
            row.Child = grid;
            return row;
        }

        private static JalsaVel.UI.Control.TextBlock text(string value, ResourceManager.AppColor color, int column)
        {
            var block = new JalsaVel.UI.Control.TextBlock
            {
                Text = value,
                TextColor = color,
                FontSize = 15,
                TextWrapping = Avalonia.Media.TextWrapping.Wrap,
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetColumn(block, column);
            return block;
        }

        private static Control platformIcon(string platform)
        {
            switch (platform)
            {
                case "android":
                    return new UI.Icon.Platform.Android();
                case "ios":
                    return new UI.Icon.Platform.IOS();
                case "pc":
                    return new UI.Icon.Platform.PC();
                case "web":
                    return new UI.Icon.Platform.Web();
                case "gh":
                    return new UI.Icon.Platform.Gh();
                case "special":
                    return new UI.Icon.Platform.Special();
                default:
                    return null;
            }
        }

        private static (Control, string) statusOf(string status, Translation.Model.PlayAndEarnView t)
        {
            switch (status)
            {
                case "done":
                    return (new UI.Icon.Status.Done(), t.Done);
                case "in_progress":
                    return (new UI.Icon.Status.InProgress(), t.InProgress);
                case "canceled":
                    return (new UI.Icon.Status.Canceled(), t.Canceled);
                default:
                    return (null, t.Available);
            }
        }

        /// <summary>
        /// "AvailableIn 2 HoursAbbr 5 MinutesAbbr" while the cooldown lasts (minutes rounded up),
        /// else null. AvailableAt is UTC.
        /// </summary>
        private static string cooldownText(DateTime? availableAt, Translation.Model.PlayAndEarnView t)
        {
            if (availableAt == null)
                return null;

            DateTime at = availableAt.Value.Kind == DateTimeKind.Unspecified
                ? DateTime.SpecifyKind(availableAt.Value, DateTimeKind.Utc)
                : availableAt.Value.ToUniversalTime();
            TimeSpan left = at - DateTime.UtcNow;
            if (left <= TimeSpan.Zero)
                return null;

            int minutes = (int)Math.Ceiling(left.TotalMinutes);
            return $"{t.AvailableIn} {minutes / 60} {t.HoursAbbr} {minutes % 60} {t.MinutesAbbr}";
        }

        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            TriggerManager.RestartCheckingCampaign();
            RefreshCampaigns();
        }

        internal JalsaVel.UI.Control.TextBlock header => this.FindControl<JalsaVel.UI.Control.TextBlock>("header");

        internal Button refresh => this.FindControl<Button>("refresh");

        internal JalsaVel.UI.Control.TextBlock appTooOld => this.FindControl<JalsaVel.UI.Control.TextBlock>("appTooOld");

        internal StackPanel campaignsList => this.FindControl<StackPanel>("campaignsList");

        internal StackPanel emptyList => this.FindControl<StackPanel>("emptyList");

        internal JalsaVel.UI.Control.TextBlock noElements => this.FindControl<JalsaVel.UI.Control.TextBlock>("noElements");
    }
}
