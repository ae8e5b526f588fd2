using JalsaVel.Multithreading;
using JalsaVel.Views;

namespace JalsaVel.PlayAndEarn
{
    /// <summary>
    /// The "new task" tooltip flag and the ticker that redraws the play-and-earn view so cooldowns
    /// count down.
    /// </summary>
    public static class PlayAndEarnManager
    {
        private static bool tooltipVisible;
        private static SimpleTask tickerTask;

        /// <summary>
        /// Set on the UI thread; the main window redraws its tooltip from it.
        /// </summary>
        public static bool TooltipVisible
        {
            get => tooltipVisible;
            set
            {
                tooltipVisible = value;
                ViewManager.MainWindow.RefreshToolTip();
            }
        }

        public static void ExcecuteTickerJob()
        {
            // Started once; later campaign answers leave the running ticker alone.
            if (tickerTask != null)
                return;

            tickerTask = new SimpleTask("PLAY_AND_EARN_TICKER_TASK", () =>
            {
                MainThreadTask.Run(() => ViewManager.MainWindow.GetPlayAndEarnView()?.RefreshCampaigns());
            }, 60);
            tickerTask.SkipLoop();
            tickerTask.Start();
        }
    }
}
