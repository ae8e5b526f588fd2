/*
 * Shows a dialog window with a message and one button that closes it; the constructor's two
 * strings are copied into the named controls once the XAML loads.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using JalsaVel.UI.Control;

namespace JalsaVel.Windows {
    public class InformatonWindow : Window {
        
        private string          infoText;
        private string          buttonText;

        public InformatonWindow() {
            
        }

        public InformatonWindow(string infoText, string buttonText) {
            this.infoText = infoText;
            this.buttonText = buttonText;
            // The fields must be set first, because this copies them into the controls.
            InitializeComponent();
        }

        /// <summary>
        /// Looks the control up by name on every access.
        /// </summary>
        internal JalsaVel.UI.Control.TextBlock text => this.FindControl<JalsaVel.UI.Control.TextBlock>("text");

        internal Avalonia.Controls.Button button => this.FindControl<Avalonia.Controls.Button>("button");

        private void Button_Click(object sender, RoutedEventArgs e) {
            Close();
        }

        private void InitializeComponent() {
            AvaloniaXamlLoader.Load(this);
            Icon = new WindowIcon(JalsaVel.Resources.ResourceManager.GetIconBitmapStream());
            Title = App.Name;
            button.Content = buttonText;
             
            text.Text = infoText;
              
        }
    }
}
