using System;
using System.Collections.Generic;

namespace JalsaVel.Api.Model.Campaigns
{
    public class Campaign
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Award { get; set; }
        /// <summary>
        /// "android", "ios", "pc", "web", "gh", "special".
        /// </summary>
        public List<string> Platforms { get; set; }
        /// <summary>
        /// "available", "in_progress", "done", "canceled".
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// End of the cooldown (UTC); null when there is none.
        /// </summary>
        public DateTime? AvailableAt { get; set; }
    }

    public class CampaignsResponse
    {
        public List<Campaign> Data { get; set; }
    }
}
