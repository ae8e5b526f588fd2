/*
 * Text for the main view: earned and expected amounts, wallet, shop and news labels, CPU and GPU
 * mining lines, community links, bonus status, account actions and rank. Each entry is a plain
 * string that stays null until assigned.
 */
namespace JalsaVel.Translation.Model
{
    public class MainView
    {
        public string AlreadyEarned { get; set; }
        public string Expected { get; set; }
        public string Wallet { get; set; }
        public string Shop { get; set; }
        public string News { get; set; }
        public string ExchangeRate { get; set; }
        public string PlayAndEarn { get; set; }
        public string YourCPUs { get; set; }
        public string YourGPUs { get; set; }
        /// <summary>
        /// The CPU and GPU entries come in pairs, so both must be supplied for the two device
        /// kinds.
        /// </summary>
        public string MiningCurrencyOnCPU { get; set; }
        public string MiningCurrencyOnGPU { get; set; }
        public string FindUs { get; set; }
        /// <summary>
        /// This is a text only; SessionStorage carries a separate long named DiscordOnline.
        /// </summary>
        public string DiscordOnline { get; set; }
        public string Active { get; set; }
        public string Inactive { get; set; }
        public string MiningBonus { get; set; }
        public string Telegram { get; set; }
        public string DiscussGhx { get; set; }
        public string WalletBalance { get; set; }
        public string Dashboard { get; set; }
        public string Orders { get; set; }
        public string Statistics { get; set; }
        /// <summary>
        /// LogOut and LogOutFailed cover the sign-out action and its error.
        /// </summary>
        public string LogOut { get; set; }
        public string LogOutFailed { get; set; }
        public string Rank { get; set; }
    }

    
}
