// Plain stand-in for the NvAPIWrapper.Net device library (not served here, no NVIDIA API library on
// this machine): its GPU list is empty.
using System;

namespace NvAPIWrapper
{
    public static class NVIDIA
    {
        internal static bool IsInitialized { get; private set; }

        public static void Initialize()
        {
            IsInitialized = true;
        }

        public static void Unload()
        {
            if (!IsInitialized)
                throw new InvalidOperationException("NVIDIA API is not initialized.");
            IsInitialized = false;
        }
    }
}
