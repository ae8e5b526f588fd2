/*
 * User control with no logic of its own; its content comes from the paired XAML at construction.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace JalsaVel.UI.Icon.Crypto
{
    public class AE : UserControl
    {
        public AE()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
