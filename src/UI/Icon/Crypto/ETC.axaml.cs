/*
 * User control with no code-side behaviour; construction loads its content from the matching XAML
 * markup.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace JalsaVel.UI.Icon.Crypto
{
    public class ETC : UserControl
    {
        public ETC()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
