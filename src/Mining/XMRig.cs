/*
 * Hands BaseMiner the CPU adapter type and coin "XMR", and names this miner, its version text and
 * its executable.
 */
using JalsaVel.Adapter;

namespace JalsaVel.Mining
{
    public class XMRig : BaseMiner
    {
        public XMRig() : base(AdapterManager.AdapterType.Cpu, "XMR")
        {
        }

        public override string Name => "XMRig";

        public override string Version => "xmrig-6.21.0";

        public override string ExecutableName => "xmrig";
    }
}
