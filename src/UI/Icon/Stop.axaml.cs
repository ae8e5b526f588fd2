/*
 * User control defined in XAML, loaded once when constructed.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.Media;

namespace JalsaVel.UI.Icon
{
    public partial class Stop : UserControl
    {
        public Stop()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Populates this instance from its matching markup.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
