/*
 * User control whose content is defined entirely in its paired XAML, which the constructor loads
 * into this instance.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace JalsaVel.UI.Icon.Platform
{
    public class Special : UserControl
    {
        public Special()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
