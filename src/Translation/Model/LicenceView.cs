/*
 * Holds only the header string for the licence view.
 */
namespace JalsaVel.Translation.Model
{
    public class LicenceView
    {
        public string LicenseHeader { get; set; }
    }
}
