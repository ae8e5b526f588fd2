/*
 * Defines a user control with no logic; its visuals are loaded from XAML when constructed.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace JalsaVel.UI.Icon.Status
{
    public class Canceled : UserControl
    {
        public Canceled()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
