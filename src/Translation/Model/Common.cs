/*
 * Holds one language's shared interface strings as settable properties, such as button labels,
 * connection states and a default user name. TranslationManager reaches them through the Common
 * property of each loaded translation.
 */
using Newtonsoft.Json;

namespace JalsaVel.Translation.Model
{
    public class Common
    {
        public string Next { get; set; }
        public string Language { get; set; }
        public string Accept { get; set; }
        public string Back { get; set; }
        public string Close { get; set; }
        public string Save { get; set; }
        public string Stop { get; set; }
        public string Start { get; set; }
        public string Benchmark { get; set; }
        public string Settings { get; set; }
        public string TryAgain { get; set; }
        public string DeviceName { get; set; }
        public string UserName { get; set; }
        public string Restart { get; set; }
        /// <summary>
        /// IsDefaultUsername matches a user name against this value in every loaded language, so a
        /// name equal to any language's default counts as the default user.
        /// </summary>
        public string DefaultUser { get; set; }
        public string UnexpectedException { get; set; }
        public string DiscordLink { get; set; }
        public string Send { get; set; }
        public string PleaseWait { get; set; }
        public string Email { get; set; }
        public string Online { get; set; }
        public string Offline { get; set; }
        public string Connecting { get; set; }
    }
}
