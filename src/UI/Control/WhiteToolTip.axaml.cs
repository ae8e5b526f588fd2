/*
 * A user control that shows a tooltip text. It loads its markup in the constructor, and its Text
 * setter writes into the TextBlock named text.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace JalsaVel.UI.Control
{
    public class WhiteToolTip : UserControl
    {
        public WhiteToolTip()
        {
            InitializeComponent();
        }

        public string Text
        {
            set
            {
                this.text.Text = value;
            }
        }

        internal Avalonia.Controls.Grid tooltip
        {
            get
            {
                // Looked up by name on each access, and null if the markup has no Grid named
                // tooltip.
                return this.FindControl<Avalonia.Controls.Grid>("tooltip");
            }
        }

        internal TextBlock text
        {
            get
            {
                // FindControl returns null when nothing is named text, and the Text setter would
                // then throw.
                return this.FindControl<TextBlock>("text");
            }
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
