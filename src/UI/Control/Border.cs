/*
 * An Avalonia Border whose Color setter paints Background from the palette; StyleKeyOverride keeps
 * the stock Border styles matching this subclass.
 */
using System;
using JalsaVel.Resources;

namespace JalsaVel.UI.Control
{
    public class Border : Avalonia.Controls.Border
    {
        private ResourceManager.AppColor color;

        protected override Type StyleKeyOverride => typeof(Avalonia.Controls.Border);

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
