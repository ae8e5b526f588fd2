using JalsaVel.Adapter;

namespace JalsaVel.Mining
{
    /// <summary>
    /// One instance per adapter type (Nvidia, Amd) and currency, named e.g. "GMiner-Nvidia-ETC".
    /// </summary>
    public class GMiner : BaseMiner
    {
        internal static readonly string[] Currencies = { "ETC", "RVN" };

        public GMiner(AdapterManager.AdapterType adapterType, string currency) : base(adapterType, currency)
        {
        }

        public override string Name => $"GMiner-{AdapterType}-{Currency}";

        public override string Version => "gminer-3.44";

        public override string ExecutableName => "miner";
    }
}
