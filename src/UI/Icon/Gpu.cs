/*
 * Avalonia user control whose whole appearance comes from its XAML markup, loaded in the
 * constructor.
 */
namespace JalsaVel.UI.Icon
{
    using Avalonia.Controls;
    using Avalonia.Markup.Xaml;

    public class Gpu : UserControl
    {
        public Gpu() {
            InitializeComponent();
        }

        private void InitializeComponent() {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
