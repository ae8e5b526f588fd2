/*
 * User control whose visuals come from its paired XAML markup.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.Media;

namespace JalsaVel.UI.Icon
{
    public partial class ShopJalsaVel : UserControl
    {
        public ShopJalsaVel()
        {
            // Runs at construction so the markup fills this control.
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
