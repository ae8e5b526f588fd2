// Stand-in for the Hardware.Info NuGet package (not served here): reads this machine's /proc and /sys.
// Written from the program's callers, not from that package's source.
namespace Hardware.Info
{
    public class CPU
    {
        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
        public uint NumberOfCores { get; set; }
        public uint NumberOfLogicalProcessors { get; set; }
    }
}
