namespace JalsaVel.Util
{
    /// <summary>
    /// Addresses of the program's social pages, served as redirects from its own domain.
    /// </summary>
    public static class LinksUtil
    {
        public const string Twitter = "twitter";
        public const string Discord = "discord";
        public const string Facebook = "facebook";
        public const string Telegram = "telegram";

        private const string RedirectUrl = "https://jalsavel.mining-app.example/go/";

        public static string GetLink(string key)
        {
            return RedirectUrl + key;
        }
    }
}
