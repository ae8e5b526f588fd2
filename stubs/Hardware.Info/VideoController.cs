// Stand-in for the Hardware.Info NuGet package (not served here): reads this machine's /proc and /sys.
// Written from the program's callers, not from that package's source.
namespace Hardware.Info
{
    public class VideoController
    {
        public string Manufacturer { get; set; } = "";
        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
        public string DriverVersion { get; set; } = "";
    }
}
