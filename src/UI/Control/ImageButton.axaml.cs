/*
 * A button control with an icon and a caption, loaded from its XAML. Its properties pass values
 * straight to named child controls, which are looked up by name on each access. Only the caption
 * is also kept in a field.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using JalsaVel.Resources;

namespace JalsaVel.UI.Control
{
    public class ImageButton : UserControl
    {
        private string buttonText;

        public ImageButton()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }

        public string Text
        {
            get => buttonText;
            set
            {
                // The caption is cached so the getter returns the last value set rather than
                // reading it back from the text block.
                buttonText = value;
                text.Text = buttonText;
            }
        }

        public bool IsEnabled
        {
            get => button.IsEnabled;
            set => button.IsEnabled = value;
        }

        /// <summary>
        /// Write-only: each set builds a new icon from the resource manager and replaces the
        /// holder's content.
        /// </summary>
        public ResourceManager.Icon Icon
        {
            set => iconHolder.Child = ResourceManager.GetXamlIcon(value);
        }

        internal Button button => this.FindControl<Button>("button");

        internal Viewbox iconHolder => this.FindControl<Viewbox>("iconHolder");

        internal TextBlock text => this.FindControl<TextBlock>("text");
    }
}
