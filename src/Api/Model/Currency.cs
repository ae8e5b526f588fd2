using System.Collections.Generic;

namespace JalsaVel.Api.Model
{
    public class Currency
    {
        /// <summary>
        /// The ticker: XMR, ETC, RVN...
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// What mining it pays now; a higher rate ranks first.
        /// </summary>
        public double Rate { get; set; }
        /// <summary>
        /// Null when the currency has no pool now.
        /// </summary>
        public string Pool { get; set; }
    }

    public class CurrenciesResponse
    {
        public List<Currency> Data { get; set; }
    }
}
