/*
 * Support ticket window strings: header, subject, details with a placeholder, and an info note.
 */
namespace JalsaVel.Translation.Model
{
    public class TicketWindow
    {
        public string Header { get; set; }
        public string AdditionalDetails { get; set; }
        public string Subject { get; set; }
        public string AdditionalDetailsPlaceholder { get; set; }
        public string Info { get; set; }
    }
}
