namespace JalsaVel.Util
{
    /// <summary>
    /// Polling delays in seconds.
    /// </summary>
    public static class Timings
    {
        public const int GETTING_STATUS = 30;
        public const int GETTING_CURRENCIES_RATES = 60;
        public const int GETTING_WORKER = 60;
        public const int GETTING_WORKER_FAST = 10;
        public const int GETTING_MINING_BONUSES = 300;
        public const int GETTING_NEWS_AND_BANNERS_DELAY = 600;
        public const int GETTING_DISCORD = 300;
        public const int GETTING_DIAGNOSTIC = 600;
        public const int GETTING_UPDATE_DELAY = 600;
        public const int GETTING_CAMPAIGNS = 120;
        public const int GETTING_NOTIFICATION = 300;
        public const int GETTING_ME_INFO = 120;
    }
}
