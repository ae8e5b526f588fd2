using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace JalsaVel.UI.Control
{
    /// <summary>
    /// An info mark that shows its text as a tooltip.
    /// </summary>
    public class Info : UserControl
    {
        public Info()
        {
            InitializeComponent();
        }

        public string Text
        {
            set => ToolTip.SetTip(this, value);
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
