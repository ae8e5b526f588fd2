// Plain stand-in for the NvAPIWrapper.Net device library (not served here, no NVIDIA API library on
// this machine): its GPU list is empty.
using System;

namespace NvAPIWrapper.GPU
{
    public class PhysicalGPU
    {
        private PhysicalGPU(BusInformation busInformation, MemoryInformation memoryInformation)
        {
            BusInformation = busInformation;
            MemoryInformation = memoryInformation;
        }

        public BusInformation BusInformation { get; }
        public MemoryInformation MemoryInformation { get; }

        /// <summary>
        /// No device library answers here, so there are no GPUs to list.
        /// </summary>
        public static PhysicalGPU[] GetPhysicalGPUs()
        {
            if (!NVIDIA.IsInitialized)
                throw new InvalidOperationException("NVIDIA API is not initialized.");
            return Array.Empty<PhysicalGPU>();
        }
    }

    public class BusInformation
    {
        public PCIIdentifiers PCIIdentifiers { get; init; }
    }

    public class PCIIdentifiers
    {
        public uint VendorId { get; init; }
        public uint ExternalDeviceId { get; init; }
        public uint SubSystemId { get; init; }
    }

    public class MemoryInformation
    {
        public uint DedicatedVideoMemoryInkB { get; init; }
    }
}
