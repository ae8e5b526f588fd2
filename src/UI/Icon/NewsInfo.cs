/*
 * A user control that only builds itself from its matching XAML markup when constructed.
 */
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Markup.Xaml;
namespace JalsaVel.UI.Icon
{
    public class NewsInfo : UserControl
    {
        public NewsInfo()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Parses the paired markup and attaches the resulting elements here.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
