/*
 * Text for the sign-in view: log-in and register prompts, browser hand-off messages, failure
 * notices and profile-check states, each a plain string that is null until assigned.
 */
namespace JalsaVel.Translation.Model
{
    public class AuthView
    {
        public string LogIn { get; set; }

        public string Register { get; set; }

        public string NoAccount { get; set; }

        public string SkipLogIn { get; set; }

        public string AstroText { get; set; }

        /// <summary>
        /// The LogIn and Register entries pair up stage by stage: Init, GoToBrowser, Failed.
        /// </summary>
        public string LogInInit { get; set; }
        
        public string LogInGoToBrowser { get; set; }

        public string LogInFailed { get; set; }

        public string RegisterInit { get; set; }

        public string RegisterGoToBrowser { get; set; }

        public string RegisterFailed { get; set; }

        public string SomethingWrong { get; set; }

        public string Expired { get; set; }

        public string CheckingProfile { get; set; }

        public string CheckingProfileFailed { get; set; }
    }
}
