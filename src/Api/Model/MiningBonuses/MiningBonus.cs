/*
 * The API's mining-bonus list: each entry names a currency and whether its bonus is active.
 */
using System.Collections.Generic;

namespace JalsaVel.Api.Model.MiningBonuses
{
    public class MiningBonus
    {
        public string Currency { get; set; }
        public bool Active { get; set; }
    }

    public class MiningBonusesResponse
    {
        public List<MiningBonus> Data { get; set; }
    }
}
