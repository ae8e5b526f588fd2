/*
 * API answer to the Discord request: the count of online members.
 */
namespace JalsaVel.Api.Model.Discord
{
    public class DiscordResponse
    {
        public long Online { get; set; }
    }
}
