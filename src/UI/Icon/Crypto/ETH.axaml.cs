/*
 * Avalonia user control whose content is loaded from its paired XAML at construction.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace JalsaVel.UI.Icon.Crypto
{
    public class ETH : UserControl
    {
        public ETH()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
