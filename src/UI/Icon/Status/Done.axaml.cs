/*
 * Wraps XAML-defined visuals in a user control, loading that markup at construction time.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace JalsaVel.UI.Icon.Status
{
    public class Done : UserControl
    {
        public Done()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
