/*
 * Shows a rotating news banner built from the news list in session storage. RefreshNews rebuilds
 * the navigator dots and restarts at the first item only when the list has changed, and it hides
 * the control when the list is empty. Start creates a repeating task once; each tick advances the
 * index on the main thread. setNews wraps the index, turns the HTML body into display text and
 * highlights the matching dot. The task is stopped when the control leaves the visual tree.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using JalsaVel.Analytics;
using JalsaVel.Api.Model.BannersNews;
using JalsaVel.Multithreading;
using JalsaVel.Process;
using JalsaVel.Resources;
using JalsaVel.Session;
using JalsaVel.Util;
using JalsaVel.Util.Json;

namespace JalsaVel.UI.Control
{
    public partial class News : UserControl
    {
        /// <summary>
        /// Position of the shown item. Ticks increment it before calling setNews, which wraps it
        /// back to zero.
        /// </summary>
        private int index;
        /// <summary>
        /// JSON snapshot of the last list shown, compared with newsText to detect a changed list.
        /// </summary>
        private string lastNewsText = "";
        private string newsText = "";

        private SimpleTask newsSwitchingTask;

        public News()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            DetachedFromVisualTree += News_DetachedFromVisualTree;
        }


        private void News_DetachedFromVisualTree(object sender, VisualTreeAttachmentEventArgs e)
        {
            // Stops the ticks so they no longer update a control that is off screen. Start can
            // resume the same task later.
            newsSwitchingTask?.Stop();
        }

        public void RefreshNews()
        {
            MainThreadTask.Run(() =>
            {
                if (SessionManager.SessionStorage.News != null)
                {
                    newsText = JsonUtil.Serialize(SessionManager.SessionStorage.News);

                    if (SessionManager.SessionStorage.News.Count > 0)
                    {
                        // If the same list is posted again, the current item and rotation are
                        // kept. A different list, or an empty navigator, resets the display to
                        // item 0.
                        if (newsNavigator.Children.Count == 0 || lastNewsText != newsText)
                        {
                            lastNewsText = newsText;

                            newsNavigator.Children.Clear();
                            addNavigation();
                            index = 0;
                            setNews(index);
                        }

                        IsVisible = true;
                    }
                    else
                    {
                        IsVisible = false;
                    }
                }
            });
        }

        private void setNews(int number)
        {
            // With three items, a tick moving the index from 2 to 3 resets it to 0.
            if (number >= SessionManager.SessionStorage.News.Count)
            {
                index = 0;
            }
            else
            {
                index = number;
            }

            JalsaVel.Api.Model.BannersNews.News news = SessionManager.SessionStorage.News[index];

            // Every dot is first reset to the inactive look: filled, no outline, hand cursor.
            // After that, only the current one is marked.
            foreach (Avalonia.Controls.Shapes.Ellipse circle in newsNavigator.Children)
            {
                circle.Stroke = null;
                circle.Cursor = new Cursor(StandardCursorType.Hand);
                circle.Fill = ResourceManager.GetColorBrush(ResourceManager.AppColor.NewsCircleBackground);
            }

            string text = "";

            // Anchors whose target attribute comes before href become markers, so the text and
            // link survive the tag stripping below. For example, <a target="_blank"
            // href="u">More</a> becomes @@@More###u@@@.
            if (string.IsNullOrWhiteSpace(news.Body))
                text = "";
            else
                text = Regex.Replace(news.Body,
                    "<a\\starget.*?href=\"(?<link>.*?)\">(?<text>.*?)<\\/a>",
                    "@@@${text}###${link}@@@", RegexOptions.IgnoreCase);

            // Entities are decoded first and any remaining tags removed. Decoded "&lt;" text can
            // therefore also be stripped as a tag.
            text = Regex.Replace(WebUtility.HtmlDecode(text), "<.*?>", string.Empty);

            newsMessage.Text = text;
            newsMessage.SetClickAction(() => { AnalyticsManager.SendEvent(AnalyticsManager.AnalyticsEvent.news); });

            // The active dot is outlined and unfilled, the reverse of the others. This relies on
            // dot positions matching item positions.
            Avalonia.Controls.Shapes.Ellipse circleActive = newsNavigator.Children[index] as Avalonia.Controls.Shapes.Ellipse;

            if (circleActive != null)
            {
                circleActive.Stroke = ResourceManager.GetColorBrush(ResourceManager.AppColor.NewsCircle);
                circleActive.Fill = null;
            }
        }

        public void Start()
        {
            if (newsSwitchingTask == null)
            {
                newsSwitchingTask = new SimpleTask("NEWS_SWITCHING_TASK", () =>
                {
                    // The list is checked on every tick because it may be null or empty after
                    // Start.
                    if (SessionManager.SessionStorage.News != null && SessionManager.SessionStorage.News.Count > 0)
                        MainThreadTask.Run(() =>
                        {
                            index++;
                            setNews(index);
                        });
                }, 5);
            }

            newsSwitchingTask.Start();
        }

        internal TextBlock newsMessage => this.FindControl<TextBlock>("newsMessage");

        internal StackPanel newsNavigator => this.FindControl<StackPanel>("newsNavigator");
    }
}
