/*
 * Strings for the campaign details window: objectives, description, earnings, reopen and
 * new-campaign confirmation, and three separate cooldown texts.
 */
namespace JalsaVel.Translation.Model
{
    public class CampaignDetailsWindow
    {
        public string Objectives { get; set; }
        public string Description { get; set; }
        public string Earn { get; set; }
        public string OpenAgain { get; set; }
        public string NewCampaignInfo { get; set; }
        public string NewCampaignInfoConfirmation { get; set; }
        public string Cooldown { get; set; }
        public string CooldownTime { get; set; }
        public string InternalCooldownTime { get; set; }
    }
}
