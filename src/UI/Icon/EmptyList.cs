/*
 * Avalonia user control that loads its visual content from its matching XAML markup when
 * constructed.
 */
namespace JalsaVel.UI.Icon
{
    using Avalonia.Controls;
    using Avalonia.Markup.Xaml;

    public class EmptyList : UserControl
    {
        public EmptyList() {
            InitializeComponent();
        }

        private void InitializeComponent() {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
