using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalsaVel.Api.Model;
using JalsaVel.Session;

namespace JalsaVel.Mining
{
    public static class CurrencyManager
    {
        private static Dictionary<string, Currency> currencies = new Dictionary<string, Currency>();

        /// <summary>
        /// Takes the rate and pool of each currency from SessionStorage.Currencies, and the hash of
        /// the pool list.
        /// </summary>
        public static void RefreshCurrenciesParameters()
        {
            List<Currency> list = SessionManager.SessionStorage.Currencies ?? new List<Currency>();

            Dictionary<string, Currency> refreshed = new Dictionary<string, Currency>();

            foreach (Currency currency in list.Where(c => c?.Name != null))
            {
                refreshed[currency.Name.ToUpper()] = currency;
            }

            currencies = refreshed;

            string pools = string.Join(";", refreshed.OrderBy(c => c.Key).Select(c => $"{c.Key}={c.Value.Pool}"));
            SessionManager.SessionStorage.CurrentPoolsHash = Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(pools)));
        }

        /// <summary>
        /// The currency of the last refresh, null when the list lacks it.
        /// </summary>
        public static Currency GetCurrency(string name)
        {
            return currencies.TryGetValue(name.ToUpper(), out Currency currency) ? currency : null;
        }
    }
}
