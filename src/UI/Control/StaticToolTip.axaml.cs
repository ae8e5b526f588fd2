/*
 * A user control that shows a tooltip text: the constructor loads its markup, and each value
 * assigned to Text is written into the TextBlock named text.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace JalsaVel.UI.Control
{
    public class StaticToolTip : UserControl
    {
        public StaticToolTip()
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

        internal TextBlock text
        {
            get
            {
                // The lookup runs on every access. FindControl returns null when the markup has no
                // element named text, and the Text setter would then throw.
                return this.FindControl<TextBlock>("text");
            }
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
