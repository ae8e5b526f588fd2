/*
 * Three strings for the changelog window: update header, history title and new-version label.
 */
namespace JalsaVel.Translation.Model
{
    public class ChangelogWindow
    {
        public string ApplicationUpdate { get; set; }
        public string ChangelogHistory { get; set; }
        public string NewVersion { get; set; }
    }
}
