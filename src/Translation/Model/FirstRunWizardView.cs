/*
 * Holds the single header string for the first-run wizard view.
 */
namespace JalsaVel.Translation.Model
{
    public class FirstRunWizardView
    {
        public string FirstRunWizardHeader { get; set; }
    }
}
