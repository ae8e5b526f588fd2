namespace JalsaVel.Configuration
{
    public class Config
    {
        public string Username { get; set; }
        public string Machine { get; set; }
        public string Lang { get; set; }
        /// <summary>
        /// Set by the diagnostic poll; analytics are sent only while it is true.
        /// </summary>
        public bool Diagnostic { get; set; }
        public bool AutoStartMining { get; set; }
        public bool FirstRunWizardDone { get; set; }
        public bool License { get; set; }
        public bool MiningEnabled { get; set; }
    }
}
