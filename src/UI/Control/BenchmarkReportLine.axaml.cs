/*
 * Shows one benchmark result row: the constructor loads the XAML layout, fills in the miner and
 * algorithm text, and picks the result label and detail display from the status. Named child
 * controls are looked up on each property access.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using JalsaVel.Translation;
using static JalsaVel.Translation.TranslationManager;

namespace JalsaVel.UI.Control
{
    public class BenchmarkReportLine : UserControl
    {

        public BenchmarkReportLine()
        {
        }

        public BenchmarkReportLine(StatusInfo.StatusState status, string miner, string algo, string notification)
        {
            // Runs first because every property below finds its child control in the loaded
            // markup.
            this.InitializeComponent();

            this.HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Left;

            // Ok hides the info grid, while Nok and Unknown underline the result and show the
            // notification in it, differing only in the translated label. Any other value keeps
            // the markup defaults.
            switch (status)
            {
                case StatusInfo.StatusState.Ok:
                    this.info.IsVisible = false;
                    this.result.Text = T.Window.BenchmarkReport.Passed;
                    break;
                case StatusInfo.StatusState.Nok:
                    this.result.TextDecorations = Avalonia.Media.TextDecorations.Underline;
                    this.info.Text = notification;
                    this.result.Text = T.Window.BenchmarkReport.Failed;
                    break;
                case StatusInfo.StatusState.Unknown:
                    this.result.TextDecorations = Avalonia.Media.TextDecorations.Underline;
                    this.info.Text = notification;
                    this.result.Text = T.Window.BenchmarkReport.Warning;
                    break;
            }

            this.algo.Text = algo;
            this.miner.Text = miner;
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }

        internal TextBlock miner => this.FindControl<TextBlock>("miner");

        internal TextBlock algo => this.FindControl<TextBlock>("algo");

        internal TextBlock result => this.FindControl<TextBlock>("result");

        internal GridInfo info => this.FindControl<GridInfo>("info");
    }
}
