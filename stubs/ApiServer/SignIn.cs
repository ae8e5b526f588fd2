// Part of the API stand-in: sign-in sessions and the browser page that approves them. It issues the
// tokens of the data file's "users" (register adds a user with a fresh token). A session lives the
// file's "signInSeconds" (300 when absent), read when the session is created.
// Routes:
//   POST /api/v1/auth/sessions       {type: "login"|"register"} -> 201 {id, url: <server>/auth/<id>, expiresAt}; 400 other types
//   GET  /api/v1/auth/sessions/<id>  {status: pending|approved|refused|expired, token (approved only)}; 404 unknown
//   GET  /auth/<id>                  HTML page: login chooses a user, register asks an e-mail; Approve / Refuse
//   POST /auth/<id>/approve          form user=<username> (login) or email=<e-mail> (register); 409 when not pending
//   POST /auth/<id>/refuse
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Web;

namespace ApiServer
{
    public partial class Server
    {
        private class SignInSession
        {
            public string Type, Status = "pending", Token;
            public DateTime ExpiresAt;
            public string CurrentStatus => Status == "pending" && DateTime.UtcNow > ExpiresAt ? "expired" : Status;
        }

        private readonly Dictionary<string, SignInSession> signInSessions = new Dictionary<string, SignInSession>();

        private void addSignInRoutes()
        {
            Routes["POST /api/v1/auth/sessions"] = r =>
            {
                string type = (string)r.Json?["type"];
                if (type != "login" && type != "register")
                {
                    return Reply.Code(400);
                }
                string id = Guid.NewGuid().ToString("N");
                var session = new SignInSession { Type = type, ExpiresAt = DateTime.UtcNow.AddSeconds((double?)r.State["signInSeconds"] ?? 300) };
                signInSessions[id] = session;
                return Reply.Json(new JsonObject { ["id"] = id, ["url"] = $"{r.Host}/auth/{id}", ["expiresAt"] = session.ExpiresAt.ToString("o") }, 201);
            };
            Routes["GET /api/v1/auth/sessions/*"] = r =>
            {
                var session = signInSessions.GetValueOrDefault(r.Http.Url.Segments.Last());
                return session == null ? Reply.Code(404)
                    : Reply.Json(new JsonObject { ["status"] = session.CurrentStatus, ["token"] = session.CurrentStatus == "approved" ? session.Token : null });
            };
            Routes["GET /auth/*"] = r =>
            {
                var session = signInSessions.GetValueOrDefault(r.Http.Url.Segments.Last());
                if (session == null)
                {
                    return page(404, "Unknown sign-in session.");
                }
                if (session.CurrentStatus != "pending")
                {
                    return page(200, "This sign-in session is " + session.CurrentStatus + ".");
                }
                string field = session.Type == "register"
                    ? "<label>E-mail <input name=\"email\" type=\"email\" required></label>"
                    : "<label>User <select name=\"user\">" + string.Concat((r.State["users"]?.AsArray() ?? new JsonArray())
                        .Select(u => $"<option>{WebUtility.HtmlEncode((string)u["username"])}</option>")) + "</select></label>";
                string path = r.Http.Url.AbsolutePath;
                return page(200, $"<form method=\"post\" action=\"{path}/approve\">{field} <button>Approve</button></form>"
                    + $"<form method=\"post\" action=\"{path}/refuse\"><button>Refuse</button></form>");
            };
            Routes["POST /auth/*"] = r =>
            {
                var segments = r.Http.Url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries);
                var session = segments.Length == 3 ? signInSessions.GetValueOrDefault(segments[1]) : null;
                if (session == null || (segments[2] != "approve" && segments[2] != "refuse"))
                {
                    return page(404, "Unknown sign-in session.");
                }
                if (session.CurrentStatus != "pending")
                {
                    return page(409, "This sign-in session is " + session.CurrentStatus + ".");
                }
                if (segments[2] == "refuse")
                {
                    session.Status = "refused";
                    return page(200, "Sign-in refused. You can close this page.");
                }
                var form = HttpUtility.ParseQueryString(r.Body);
                JsonObject user;
                if (session.Type == "register")
                {
                    string email = form["email"]?.Trim();
                    if (string.IsNullOrEmpty(email) || find(r.State["users"], u => same(u["email"], email)) != null)
                    {
                        return page(422, "Enter an e-mail address that has no account yet.");
                    }
                    user = new JsonObject { ["email"] = email, ["username"] = email.Split('@')[0], ["token"] = "token-" + Guid.NewGuid().ToString("N") };
                    (r.State["users"] ??= new JsonArray()).AsArray().Add(user);
                }
                else
                {
                    user = find(r.State["users"], u => same(u["username"], form["user"]));
                    if (user == null)
                    {
                        return page(422, "Unknown user.");
                    }
                }
                session.Status = "approved";
                session.Token = (string)user["token"];
                return page(200, "Signed in as " + WebUtility.HtmlEncode((string)user["username"]) + ". You can close this page.");
            };
        }

        private static Reply page(int status, string body) => new Reply
        {
            Status = status,
            ContentType = "text/html; charset=utf-8",
            Body = Encoding.UTF8.GetBytes($"<!DOCTYPE html><html><head><title>Sign in</title></head><body>{body}</body></html>")
        };
    }
}
