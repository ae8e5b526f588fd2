using System.Linq;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace JalsaVel.UI.Control
{
    /// <summary>
    /// A text box with its header above it.
    /// </summary>
    public class TextBox : UserControl
    {
        private bool isAlphanumericInput;

        public TextBox()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }

        public string Header
        {
            get => header.Text;
            set => header.Text = value;
        }

        public string Text
        {
            get => input.Text;
            set
            {
                input.Text = value;
                filter();
            }
        }

        /// <summary>
        /// When set, anything but letters and digits is dropped from the text as it changes.
        /// </summary>
        public bool IsAlphanumericInput
        {
            get => isAlphanumericInput;
            set
            {
                isAlphanumericInput = value;
                filter();
            }
        }

        private void Input_TextChanged(object sender, TextChangedEventArgs e)
        {
            filter();
        }

        private void filter()
        {
            string text = input.Text;

            if (!isAlphanumericInput || string.IsNullOrEmpty(text))
            {
                return;
            }

            string filtered = new string(text.Where(char.IsLetterOrDigit).ToArray());

            if (filtered != text)
            {
                int caret = text.Take(input.CaretIndex).Count(char.IsLetterOrDigit);
                input.Text = filtered;
                input.CaretIndex = caret;
            }
        }

        internal TextBlock header => this.FindControl<TextBlock>("header");

        internal Avalonia.Controls.TextBox input => this.FindControl<Avalonia.Controls.TextBox>("input");
    }
}
