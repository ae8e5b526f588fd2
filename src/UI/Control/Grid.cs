/*
 * An Avalonia Grid whose Color setter paints Background from the palette; StyleKeyOverride keeps
 * the stock Grid styles matching this subclass.
 */
using System;
using JalsaVel.Resources;

namespace JalsaVel.UI.Control
{
    public class Grid : Avalonia.Controls.Grid
    {
        private ResourceManager.AppColor color;

        protected override Type StyleKeyOverride => typeof(Avalonia.Controls.Grid);

        public ResourceManager.AppColor Color
        {
            get => color;
            set
            {
                color = value;
                Background = ResourceManager.GetColorBrush(value);
            }
        }
    }
}
