/*
 * Holds one language's month names and its day, week and month labels as settable properties.
 * Inside this namespace the name DateTime refers to this class rather than System.DateTime.
 * TranslationManager.GetMonth reads the twelve month properties by number.
 */
namespace JalsaVel.Translation.Model
{
    public class DateTime
    {
        public string January { get; set; }
        public string February { get; set; }
        public string March { get; set; }
        public string April { get; set; }
        public string May { get; set; }
        public string June { get; set; }
        public string July { get; set; }
        public string August { get; set; }
        public string September { get; set; }
        public string October { get; set; }
        public string November { get; set; }
        public string December { get; set; }
        public string Day { get; set; }
        public string Month { get; set; }
        public string Week { get; set; }
        public string DayItem { get; set; }
        public string MonthItem { get; set; }
        public string WeekItem { get; set; }
    }
}
