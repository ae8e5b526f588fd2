/*
 * Runs the browser sign-in. SignIn creates a session through the API, opens its URL, then polls it
 * on a SimpleTask every SIGN_IN_POLLING interval until it is approved, refused or expired. On
 * approval, the token is written to the token file and the session, and then the profile is
 * fetched. If that fetch fails, the log-out actions undo the sign-in. Only one sign-in is current
 * at a time: signInTask, guarded by sync, names it, and report and finish drop steps coming from
 * any task that is no longer current.
 */
using JalsaVel.Api;
using JalsaVel.Api.Model.Auth;
using JalsaVel.Api.Model.Me;
using JalsaVel.Event;
using JalsaVel.Log;
using JalsaVel.Multithreading;
using JalsaVel.Process;
using JalsaVel.Session;
using JalsaVel.Trigger;
using JalsaVel.Util;
using System;
using System.IO;

namespace JalsaVel.Auth
{
    public static class AuthManager
    {
        /// <summary>
        /// What the sign-in reached; every step but GoToBrowser and CheckingProfile ends it.
        /// </summary>
        public enum SignInStep
        {
            GoToBrowser, CheckingProfile, SignedIn, Refused, Expired, Failed, CheckingProfileFailed
        }

        private const int SIGN_IN_POLLING = 2;

        /// <summary>
        /// Guards signInTask and the token write, so cancelling, replacing and approving cannot
        /// interleave.
        /// </summary>
        private static readonly object sync = new object();
        private static SimpleTask signInTask;

        /// <summary>
        /// The saved token, or null when there is no token file.
        /// </summary>
        public static string GetToken()
        {
            // Surrounding whitespace, such as a trailing newline, is trimmed.
            return File.Exists(Constants.TokenFile) ? File.ReadAllText(Constants.TokenFile).Trim() : null;
        }

        /// <summary>
        /// Asks the API for a sign-in session, opens it in the browser and polls it until it is approved,
        /// refused or expired. onStep is called on the polling thread, never after CancelSignIn.
        /// </summary>
        public static void SignIn(bool register, Action<SignInStep> onStep)
        {
            // Declared before it is assigned so the lambda can pass its own task to report and
            // finish.
            SimpleTask task = null;
            // Captured by the lambda. It is null on the first run, which creates the session, and
            // every later run polls it.
            SignInSession session = null;
            task = new SimpleTask("SIGN_IN_TASK", () =>
            {
                if (session == null)
                {
                    CustomResponse<SignInSession> created = ApiManager.PostSignInSession(register ? "register" : "login");
                    // No answer, an error status or an empty body all leave Response null, and
                    // each ends the sign-in as Failed.
                    if (created.Response == null)
                    {
                        finish(task, onStep, SignInStep.Failed);
                        return;
                    }
                    session = created.Response;
                    ProcessHandler.OpenUrl(session.Url);
                    report(task, onStep, SignInStep.GoToBrowser);
                    return;
                }

                CustomResponse<SignInSessionState> state = ApiManager.GetSignInSession(session.Id);
                // A Pending session still within its time matches no branch below, so the task
                // simply polls again.
                SignInStatus status = state.Response?.Status ?? SignInStatus.Pending;
                // An unanswered poll is retried until the session's end.
                if (status == SignInStatus.Expired || (status == SignInStatus.Pending && DateTime.UtcNow > session.ExpiresAt.ToUniversalTime()))
                {
                    // For example, with ExpiresAt at 12:00 UTC, a Pending or unanswered poll at
                    // 12:00:02 ends as Expired.
                    finish(task, onStep, SignInStep.Expired);
                }
                else if (status == SignInStatus.Refused)
                {
                    finish(task, onStep, SignInStep.Refused);
                }
                else if (status == SignInStatus.Approved)
                {
                    // Stopped so no further poll runs during the profile check. The task stays
                    // current so checkProfile can still report and finish.
                    task.Stop();
                    checkProfile(task, onStep, state.Response.Token);
                }
            }, SIGN_IN_POLLING);

            lock (sync)
            {
                // A new sign-in replaces any running one. The old task's later steps are then
                // dropped because it is no longer current.
                signInTask?.Stop();
                signInTask = task;
            }
            // Started outside the lock; its first run creates the session.
            task.Start();
        }

        /// <summary>
        /// Stops a running sign-in; its session is left to expire.
        /// </summary>
        public static void CancelSignIn()
        {
            lock (sync)
            {
                signInTask?.Stop();
                signInTask = null;
            }
        }

        public static void DoLogOutActions()
        {
            try
            {
                // File.Delete does not throw for a missing file, so this catch only sees I/O or
                // access errors.
                File.Delete(Constants.TokenFile);
                File.Delete(Constants.MeInfoCache);
            }
            catch (Exception e)
            {
                LogManager.Warn(e);
            }
            // Runs even when a delete failed, so the session is logged out in memory regardless.
            SessionManager.SessionStorage.Token = null;
            SessionManager.SessionStorage.MeInfo = null;
            TriggerManager.StopCheckingInfo();
            // Raised last so handlers see the cleared token and profile.
            EventHelper.RaiseOnMeInfoRefreshed();
        }

        private static void checkProfile(SimpleTask task, Action<SignInStep> onStep, string token)
        {
            lock (sync)
            {
                // A sign-in cancelled or replaced while the approval poll ran stores no token.
                if (signInTask != task)
                {
                    return;
                }
                File.WriteAllText(Constants.TokenFile, token);
                SessionManager.SessionStorage.Token = token;
            }
            report(task, onStep, SignInStep.CheckingProfile);

            CustomResponse<MeInfoResponse> me = ApiManager.GetMeInfo();
            // Only a 200 answer with profile data counts. Status 0, any other status or an empty
            // body all fail.
            if (me.StatusCode != 200 || me.Response?.Data == null)
            {
                // The user stays on the sign-in view, so a half sign-in is undone.
                DoLogOutActions();
                finish(task, onStep, SignInStep.CheckingProfileFailed);
                return;
            }
            // The profile is cached and the me-info checks start before SignedIn is reported.
            SessionManager.CacheMeInfo(me.Response.Data);
            TriggerManager.StartCheckingMeInfo();
            finish(task, onStep, SignInStep.SignedIn);
        }

        private static void report(SimpleTask task, Action<SignInStep> onStep, SignInStep step)
        {
            lock (sync)
            {
                if (signInTask != task)
                {
                    return;
                }
            }
            // Called outside the lock so a slow handler does not block a cancel or a new sign-in.
            onStep(step);
        }

        private static void finish(SimpleTask task, Action<SignInStep> onStep, SignInStep step)
        {
            lock (sync)
            {
                if (signInTask != task)
                {
                    return;
                }
                // Stopping and clearing under the lock makes each task finish at most once,
                // because a second call no longer sees it as current.
                task.Stop();
                signInTask = null;
            }
            LogManager.Info("Sign-in: " + step);
            onStep(step);
        }
    }
}
