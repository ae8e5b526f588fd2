using System.IO;
using System.Runtime.InteropServices;
using JalsaVel.Adapter;
using JalsaVel.Util;

namespace JalsaVel.Mining
{
    /// <summary>
    /// A miner able to mine one currency on one adapter type. Its files are in
    /// JalsaVelPathMiners/Version/, shared by all miners of the same version.
    /// </summary>
    public abstract class BaseMiner
    {
        public abstract string Name { get; }

        public abstract string Version { get; }

        public abstract string ExecutableName { get; }

        public AdapterManager.AdapterType AdapterType { get; }

        public string Currency { get; }

        /// <summary>
        /// Null while activated without a pool (the currency list has none for the currency).
        /// </summary>
        public string Pool { get; set; }

        public bool IsActivated { get; set; }

        protected BaseMiner(AdapterManager.AdapterType adapterType, string currency)
        {
            AdapterType = adapterType;
            Currency = currency;
        }

        public bool HasAllFiles()
        {
            string executable = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? ExecutableName + ".exe" : ExecutableName;

            return File.Exists(Path.Combine(Constants.JalsaVelPathMiners, Version, executable));
        }
    }
}
