/*
 * Loads this user control's XAML in the constructor, so its content exists once constructed.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace JalsaVel.UI.Icon
{
    public class WalletJalsaVel : UserControl
    {
        public WalletJalsaVel()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
