/*
 * A markup-defined user control with no behaviour of its own beyond loading its XAML.
 */
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Markup.Xaml;
namespace JalsaVel.UI.Icon
{
    public class Mail : UserControl
    {
        public Mail()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Must run in the constructor so the content exists before display.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
