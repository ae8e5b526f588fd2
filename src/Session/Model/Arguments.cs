/*
 * Command-line options that SessionManager.Init parses from the -a, -p, -d/-dd and -dw flags.
 */
namespace JalsaVel.Session.Model
{
    public class Arguments
    {
        public string ApiUrl { get; set; }
        public string Debug { get; set; }
        public bool DebugWindow { get; set; }
        public string Port { get; set; }
    }
}
