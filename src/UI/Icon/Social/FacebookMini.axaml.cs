/*
 * Builds a stateless user control by loading its XAML markup from inside the constructor.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace JalsaVel.UI.Icon.Social
{
    public class FacebookMini : UserControl
    {
        public FacebookMini()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
