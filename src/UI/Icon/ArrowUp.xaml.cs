/*
 * Avalonia user control with no logic of its own; the constructor fills it from its paired XAML
 * markup.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace JalsaVel.UI.Icon
{
    public class ArrowUp : UserControl
    {
        public ArrowUp()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
