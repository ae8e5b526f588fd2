using System;
using System.Globalization;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using JalsaVel.Adapter;
using JalsaVel.Api.Model.BannersNews;
using JalsaVel.Auth;
using JalsaVel.Event;
using JalsaVel.Mining;
using JalsaVel.Multithreading;
using JalsaVel.Process;
using JalsaVel.Resources;
using JalsaVel.Session;
using JalsaVel.Translation;

namespace JalsaVel.Views
{
    /// <summary>
    /// Funds, mined currencies with their bonuses, the first banner, news, the social footer and
    /// the signed-in user. Every part redraws from SessionStorage when its event is raised.
    /// </summary>
    public class MainView : UserControl
    {
        private string bannerClickUrl;

        public MainView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            // The news rotates only while it is in the tree (News stops it when it leaves), so a
            // view replaced before its first layout never starts it.
            news.AttachedToVisualTree += (s, e) => news.Start();
        }

        private void MainView_AttachedToVisualTree(object sender, VisualTreeAttachmentEventArgs e)
        {
            EventHelper.OnWorkerRefreshed += onWorkerRefreshed;
            EventHelper.OnCurrencyRefreshed += onCurrencyRefreshed;
            EventHelper.OnMiningBonusesRefreshed += onCurrencyRefreshed;
            EventHelper.OnBannersAndNewsRefreshed += onBannersAndNewsRefreshed;
            EventHelper.OnMeInfoRefreshed += onMeInfoRefreshed;

            alreadyEarned.Text = TranslationManager.T.View.Main.AlreadyEarned;
            cpuCurrencyLabel.Text = TranslationManager.T.View.Main.MiningCurrencyOnCPU;
            gpuCurrencyLabel.Text = TranslationManager.T.View.Main.MiningCurrencyOnGPU;
            logOut.Content = TranslationManager.T.View.Main.LogOut;

            refreshWorker();
            refreshCurrencies();
            refreshBannersAndNews();
            refreshMeInfo();
        }

        private void MainView_DetachedFromVisualTree(object sender, VisualTreeAttachmentEventArgs e)
        {
            EventHelper.OnWorkerRefreshed -= onWorkerRefreshed;
            EventHelper.OnCurrencyRefreshed -= onCurrencyRefreshed;
            EventHelper.OnMiningBonusesRefreshed -= onCurrencyRefreshed;
            EventHelper.OnBannersAndNewsRefreshed -= onBannersAndNewsRefreshed;
            EventHelper.OnMeInfoRefreshed -= onMeInfoRefreshed;
        }

        // The events come from the polling threads, so each redraw is posted to the UI thread.
        private void onWorkerRefreshed(object sender, EventArgs e) => MainThreadTask.Run(refreshWorker);

        private void onCurrencyRefreshed(object sender, EventArgs e) => MainThreadTask.Run(refreshCurrencies);

        private void onBannersAndNewsRefreshed(object sender, EventArgs e) => MainThreadTask.Run(refreshBannersAndNews);

        private void onMeInfoRefreshed(object sender, EventArgs e) => MainThreadTask.Run(refreshMeInfo);

        private void refreshWorker()
        {
            Api.Model.Worker worker = SessionManager.SessionStorage.Worker;
            if (worker == null)
            {
                fundsBtc.Text = "...";
                fundsUsd.Text = "...";
                return;
            }
            fundsBtc.Text = worker.CurrentFundsBtc.ToString("0.00000000", CultureInfo.InvariantCulture) + " BTC";
            fundsUsd.Text = worker.CurrentFundsUsd.ToString("0.00", CultureInfo.InvariantCulture) + " USD";
        }

        private void refreshCurrencies()
        {
            var activated = MinerManager.Miners.Where(m => m.IsActivated).ToList();
            string cpu = activated.FirstOrDefault(m => m.AdapterType == AdapterManager.AdapterType.Cpu)?.Currency;
            string gpu = activated.FirstOrDefault(m => m.AdapterType == AdapterManager.AdapterType.Nvidia
                || m.AdapterType == AdapterManager.AdapterType.Amd)?.Currency;

            showCurrency(cpu, cpuCurrency, cpuCurrencyIcon, cpuCurrencyName, cpuMiningBonus);
            showCurrency(gpu, gpuCurrency, gpuCurrencyIcon, gpuCurrencyName, gpuMiningBonus);
        }

        private void showCurrency(string currency, Grid holder, Viewbox icon, TextBlock name, TextBlock bonus)
        {
            holder.IsVisible = !string.IsNullOrEmpty(currency);
            if (!holder.IsVisible)
                return;

            name.Text = currency;
            icon.Child = Enum.TryParse(currency, true, out ResourceManager.Icon iconType) ? ResourceManager.GetXamlIcon(iconType) : null;

            bool active = SessionManager.SessionStorage.MiningBonuses?.Any(b => b.Active
                && string.Equals(b.Currency, currency, StringComparison.OrdinalIgnoreCase)) ?? false;
            bonus.Text = TranslationManager.T.View.Main.MiningBonus + ": "
                + (active ? TranslationManager.T.View.Main.Active : TranslationManager.T.View.Main.Inactive);
        }

        private void refreshBannersAndNews()
        {
            Banner first = SessionManager.SessionStorage.Banners?.FirstOrDefault();
            banner.IsVisible = first != null;
            bannerClickUrl = first?.ClickUrl;
            // Each ImageUrl assignment starts a load, so an unchanged banner is not reloaded.
            if (first != null && banner.ImageUrl != first.ImageUrl)
            {
                banner.ImageUrl = first.ImageUrl;
            }

            news.RefreshNews();
        }

        private void refreshMeInfo()
        {
            user.IsVisible = SessionManager.SessionStorage.IsUser;
            email.Text = SessionManager.SessionStorage.MeInfo?.Email ?? "";
        }

        private void Banner_PointerPressed(object sender, PointerPressedEventArgs e)
        {
            if (!string.IsNullOrEmpty(bannerClickUrl))
            {
                ProcessHandler.OpenUrl(bannerClickUrl);
            }
        }

        private void LogOut_Click(object sender, RoutedEventArgs e)
        {
            AuthManager.DoLogOutActions();
        }

        internal JalsaVel.UI.Control.TextBlock alreadyEarned => this.FindControl<JalsaVel.UI.Control.TextBlock>("alreadyEarned");

        internal JalsaVel.UI.Control.TextBlock fundsBtc => this.FindControl<JalsaVel.UI.Control.TextBlock>("fundsBtc");

        internal JalsaVel.UI.Control.TextBlock fundsUsd => this.FindControl<JalsaVel.UI.Control.TextBlock>("fundsUsd");

        internal Grid cpuCurrency => this.FindControl<Grid>("cpuCurrency");

        internal Viewbox cpuCurrencyIcon => this.FindControl<Viewbox>("cpuCurrencyIcon");

        internal JalsaVel.UI.Control.TextBlock cpuCurrencyLabel => this.FindControl<JalsaVel.UI.Control.TextBlock>("cpuCurrencyLabel");

        internal JalsaVel.UI.Control.TextBlock cpuCurrencyName => this.FindControl<JalsaVel.UI.Control.TextBlock>("cpuCurrencyName");

        internal JalsaVel.UI.Control.TextBlock cpuMiningBonus => this.FindControl<JalsaVel.UI.Control.TextBlock>("cpuMiningBonus");

        internal Grid gpuCurrency => this.FindControl<Grid>("gpuCurrency");

        internal Viewbox gpuCurrencyIcon => this.FindControl<Viewbox>("gpuCurrencyIcon");

        internal JalsaVel.UI.Control.TextBlock gpuCurrencyLabel => this.FindControl<JalsaVel.UI.Control.TextBlock>("gpuCurrencyLabel");

        internal JalsaVel.UI.Control.TextBlock gpuCurrencyName => this.FindControl<JalsaVel.UI.Control.TextBlock>("gpuCurrencyName");

        internal JalsaVel.UI.Control.TextBlock gpuMiningBonus => this.FindControl<JalsaVel.UI.Control.TextBlock>("gpuMiningBonus");

        internal StackPanel user => this.FindControl<StackPanel>("user");

        internal JalsaVel.UI.Control.TextBlock email => this.FindControl<JalsaVel.UI.Control.TextBlock>("email");

        internal Button logOut => this.FindControl<Button>("logOut");

        internal JalsaVel.UI.Control.CachedImage.Image banner => this.FindControl<JalsaVel.UI.Control.CachedImage.Image>("banner");

        internal JalsaVel.UI.Control.News news => this.FindControl<JalsaVel.UI.Control.News>("news");
    }
}
