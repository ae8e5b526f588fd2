/*
 * User control backed by markup, whose constructor only loads its XAML.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.Media;

namespace JalsaVel.UI.Icon
{
    public partial class Start : UserControl
    {
        public Start()
        {
            // Builds the control's content from its markup.
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
