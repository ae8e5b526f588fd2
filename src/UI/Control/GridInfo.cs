using System;
using Avalonia.Controls;

namespace JalsaVel.UI.Control
{
    /// <summary>
    /// An area laid over other content (e.g. an underlined result) that shows its text as a tooltip.
    /// </summary>
    public class GridInfo : Avalonia.Controls.Grid
    {
        protected override Type StyleKeyOverride => typeof(Avalonia.Controls.Grid);

        public string Text
        {
            set => ToolTip.SetTip(this, value);
        }
    }
}
