using Avalonia.Markup.Xaml;
using JalsaVel.Translation;

namespace JalsaVel.UI.Control
{
    public partial class SocialFooter
    {
        /// <summary>
        /// Load must run first: the texts and handlers below need the named controls it creates.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            findUs.Text = TranslationManager.T.View.Main.FindUs;
            discordOnline.Text = TranslationManager.T.View.Main.DiscordOnline;
            refreshDiscord();

            setEventIcon(telegram);
            setEventIcon(facebook);
            setEventIcon(twitter);
            setEventGrid();
        }
    }
}
