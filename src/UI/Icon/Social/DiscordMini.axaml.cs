/*
 * Creates a user control whose whole look comes from XAML loaded during construction.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace JalsaVel.UI.Icon.Social
{
    public class DiscordMini : UserControl
    {
        public DiscordMini()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
