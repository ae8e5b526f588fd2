/*
 * Holds one detected adapter: its identity, driver version, core and thread counts, RAM in MB and
 * type. Only the CPU, Nvidia, AMD and Dual types count as supported.
 */
namespace JalsaVel.Adapter.Model
{
    public class Adapter
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string DriverVersion { get; set; }
        public string PNPDeviceId { get; set; }
        public int Cores { get; set; }
        public int Threads { get; set; }
        /// <summary>
        /// In MB.
        /// </summary>
        public long AdapterRam { get; set; }
        public AdapterManager.AdapterType AdapterType { get; set; }

        /// <summary>
        /// Every other AdapterType value gives false.
        /// </summary>
        public bool IsSupported => AdapterType == AdapterManager.AdapterType.Cpu || AdapterType == AdapterManager.AdapterType.Nvidia ||
                                   AdapterType == AdapterManager.AdapterType.Amd || AdapterType == AdapterManager.AdapterType.Dual;
    }
}
