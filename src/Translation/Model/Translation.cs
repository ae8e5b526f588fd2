/*
 * Root of the text tree, grouping Common text, date-time strings, notifications, tool tips, views,
 * windows and tray icon text.
 */
using System;

namespace JalsaVel.Translation.Model
{
    public class Translation
    {
        public Common Common { get; set; }
        public DateTime DateTime { get; set; }
        public Notification Notification { get; set; }
        public ToolTip ToolTip { get; set; }
        public View View { get; set; }
        public Window Window { get; set; }
        public NotifyIcon NotifyIcon { get; set; }
    }
}
