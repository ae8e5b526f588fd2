/*
 * Header, Description and Antyvirus strings for the help-me window.
 */
namespace JalsaVel.Translation.Model
{
    public class HelpMeWindow
    {
        public string Header { get; set; }
        public string Description { get; set; }
        public string Antyvirus { get; set; }
    }
}
