/*
 * Checks custom controls in a headless Avalonia window: the captions and mode choice of
 * ComboBoxButton, the icons of StatusInfo and BenchmarkReportLine, news rotation and link opening,
 * the social footer counter and the alphanumeric filter of TextBox. Controls that are not buttons
 * get a raised pointer press instead of a click. Links the program opens are read back through
 * TestEnv.OpenedUrls, polled because opening does not wait.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Threading;
using JalsaVel.Event;
using JalsaVel.Session;
using JalsaVel.UI.Control;
using JalsaVel.Util;
using JalsaVel.Views;
using Xunit;
using static JalsaVel.Translation.TranslationManager;
using Mode = JalsaVel.UI.Control.ComboBoxButton.Mode;
using State = JalsaVel.UI.Control.StatusInfo.StatusState;

namespace JalsaVel.Tests
{
    public class ControlsTests
    {
        /// <summary>
        /// Raises a left-button PointerPressed on the target, acting as a click for controls that
        /// react to pointer presses rather than to Click.
        /// </summary>
        private static void press(Interactive target)
        {
            target.RaiseEvent(new PointerPressedEventArgs(target, new Pointer(Pointer.GetNextFreeId(), PointerType.Mouse, true),
                (Visual)target, default, 0, new PointerPointProperties(RawInputModifiers.None, PointerUpdateKind.LeftButtonPressed), KeyModifiers.None));
        }

        [AvaloniaFact]
        public void ComboBoxButton_CaptionFollowsModeTryAgainAndVisibleItems()
        {
            TestEnv.Init();
            var c = new ComboBoxButton();
            var b = T.View.Benchmark;
            Assert.Equal(T.ToolTip.BenchmarkLiteInfo, ToolTip.GetTip(c.liteInfo));

            // Index 1 selects Full, and with IsTryAgain off the caption is the benchmark word with
            // the mode in parentheses.
            c.comboBox.SelectedIndex = 1;
            Assert.Equal($"{T.Common.Benchmark} ({b.Full})", c.Text);
            // With IsTryAgain on, the caption starts with the try-again text instead.
            c.IsTryAgain = true;
            c.SelectedItem = Mode.FailedOnly;
            Assert.Equal($"{b.TryAgain} ({b.FailedOnly})", c.Text);

            // Setting the caption directly hides the mode box.
            c.Text = "Running";
            Assert.False(c.comboBox.IsVisible);

            // The remembered mode is hidden: the first visible one takes over.
            c.ChangeIsVisible(Mode.Lite, false);
            c.ChangeIsVisible(Mode.FailedOnly, false);
            c.RestoreLastState();
            Assert.Equal(Mode.Full, c.SelectedItem);
            Assert.Equal($"{b.TryAgain} ({b.Full})", c.Text);
            Assert.True(c.comboBox.IsVisible);

            c.ChangeIsVisible(Mode.Lite, true);
            // Full is now the remembered mode and is visible, so RestoreLastState keeps it; only
            // ChooseFirstAvailable moves to Lite, the first visible mode.
            c.RestoreLastState();
            Assert.Equal(Mode.Full, c.SelectedItem);
            c.ChooseFirstAvailable();
            Assert.Equal(Mode.Lite, c.SelectedItem);
        }

        [AvaloniaFact]
        public void StatusInfo_ShowsOneIconPerState()
        {
            TestEnv.Init();
            var s = new StatusInfo();
            // For each state, only the icon matching it may be visible; a state other than these
            // three would need all three icons hidden.
            foreach (State state in Enum.GetValues<State>())
            {
                s.Result = state;
                Assert.Equal(new[] { state == State.Ok, state == State.Nok, state == State.Unknown },
                    new[] { s.ok.IsVisible, s.nok.IsVisible, s.unknown.IsVisible });
            }
        }

        [AvaloniaFact]
        public void BenchmarkReportLine_ShowsResultAndInfoOnlyWhenNotPassed()
        {
            TestEnv.Init();
            var r = T.Window.BenchmarkReport;

            // A passed line hides its info icon, so the info text given here is never shown.
            var passed = new BenchmarkReportLine(State.Ok, "XMRig", "rx/0", "unused");
            Assert.Equal(new[] { r.Passed, "XMRig", "rx/0" }, new[] { passed.result.Text, passed.miner.Text, passed.algo.Text });
            Assert.False(passed.info.IsVisible);

            var failed = new BenchmarkReportLine(State.Nok, "GMiner", "kawpow", "Driver too old");
            Assert.Equal(r.Failed, failed.result.Text);
            Assert.True(failed.info.IsVisible);
            Assert.Equal("Driver too old", ToolTip.GetTip(failed.info));

            // Unknown shows the warning text and, like Nok, shows the info as a tool tip.
            var warning = new BenchmarkReportLine(State.Unknown, "GMiner", "etchash", "Low hashrate");
            Assert.Equal(r.Warning, warning.result.Text);
            Assert.Equal("Low hashrate", ToolTip.GetTip(warning.info));
        }

        [AvaloniaFact]
        public void News_DotsPerItem_StripsMarkup_AndWrapsAround()
        {
            TestEnv.Init();
            // A MainView left shown by another test would rotate its news over these items.
            ViewManager.MainWindow.view.Content = null;
            // RunJobs lets the removal of that view finish before the news is set.
            Dispatcher.UIThread.RunJobs();
            SessionManager.SessionStorage.News = new List<Api.Model.BannersNews.News>
            {
                new() { Body = "<p>New &amp; <a target=\"_blank\" href=\"https://x.example/n\">pools</a></p>" },
                new() { Body = "<b>Second</b>" },
                new() { Body = "Third" }
            };
            var news = new News();
            news.RefreshNews();
            Dispatcher.UIThread.RunJobs();

            var dots = news.newsNavigator.Children.Cast<Avalonia.Controls.Shapes.Ellipse>().ToList();
            Assert.Equal(3, dots.Count);
            // The text keeps the link in a marked form, @@@ label ### URL @@@, after the tags are
            // stripped and &amp; is decoded; the runs shown hold only the visible words.
            Assert.Equal("New & @@@pools###https://x.example/n@@@", news.newsMessage.Text);
            Assert.Equal("New & pools", string.Concat(news.newsMessage.Inlines.OfType<Avalonia.Controls.Documents.Run>().Select(r => r.Text)));
            // Pressing the message opens its link; the loop waits up to five seconds, fifty checks
            // of 100 ms, because the URL is recorded later.
            press(news.newsMessage);
            for (int i = 0; i < 50 && !TestEnv.OpenedUrls().Contains("https://x.example/n"); i++)
                Thread.Sleep(100);
            Assert.Contains("https://x.example/n", TestEnv.OpenedUrls());

            press(dots[1]);
            Assert.Equal("Second", news.newsMessage.Text);
            // The current item's dot has no fill, so after pressing the second dot only that dot
            // has a null Fill.
            Assert.Equal(new[] { false, true, false }, dots.Select(d => d.Fill == null));

            // The rotation's index runs past the end: it starts again at the first item.
            typeof(News).GetMethod("setNews", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(news, new object[] { 3 });
            // setNews(3) on three items shows item 0 again and clears the fill of its dot.
            Assert.StartsWith("New &", news.newsMessage.Text);
            Assert.Null(dots[0].Fill);
        }

        [AvaloniaFact]
        public void SocialFooter_ShowsCounterAndOpensLinks()
        {
            TestEnv.Init();
            // A count of zero shows the ... placeholder.
            SessionManager.SessionStorage.DiscordOnline = 0;
            var footer = new SocialFooter();
            Assert.Equal("...", footer.discordOnlineCounter.Text);

            // A count stored and raised after the footer is made but before it is shown shows once it is shown.
            SessionManager.SessionStorage.DiscordOnline = 777;
            EventHelper.RaiseOnDiscordRefreshed();
            var window = new Window { Content = footer };
            // Showing the window and running the jobs lets the footer pick up the count stored
            // before it was shown.
            window.Show();
            Dispatcher.UIThread.RunJobs();
            Assert.Equal("777", footer.discordOnlineCounter.Text);
            SessionManager.SessionStorage.DiscordOnline = 1234;
            // Once the footer is shown, each raised event updates the counter.
            EventHelper.RaiseOnDiscordRefreshed();
            Dispatcher.UIThread.RunJobs();
            Assert.Equal("1234", footer.discordOnlineCounter.Text);

            // Both icons open their LinksUtil links; the loop waits until both are recorded or
            // five seconds pass.
            press(footer.telegram);
            press(footer.discordIcon);
            var expected = new[] { LinksUtil.GetLink(LinksUtil.Telegram), LinksUtil.GetLink(LinksUtil.Discord) };
            for (int i = 0; i < 50 && expected.Except(TestEnv.OpenedUrls()).Any(); i++)
                Thread.Sleep(100);
            Assert.Empty(expected.Except(TestEnv.OpenedUrls()));
            window.Close();
        }

        [AvaloniaFact]
        public void TextBox_AlphanumericInputKeepsOnlyLettersAndDigits()
        {
            TestEnv.Init();
            var box = new UI.Control.TextBox { IsAlphanumericInput = true };
            // Space, hyphen, underscore and ! are dropped, while letters, non-ASCII ones included,
            // and digits stay; RunJobs runs queued UI work before Text is read.
            box.input.Text = "Jan Kowalski-2_ż!";
            Dispatcher.UIThread.RunJobs();
            Assert.Equal("JanKowalski2ż", box.Text);
        }
    }
}
