/*
 * Avalonia user control with no logic of its own; the constructor fills it from its paired XAML
 * markup.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace JalsaVel.UI.Icon
{
    public class Changelog : UserControl
    {
        public Changelog()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
