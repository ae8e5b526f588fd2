using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace JalsaVel.Api.Model.Auth
{
    /// <summary>
    /// A sign-in session the user approves in the browser at Url.
    /// </summary>
    public class SignInSession
    {
        public string Id { get; set; }
        public string Url { get; set; }
        public DateTime ExpiresAt { get; set; }
    }

    /// <summary>
    /// Token is set once the session is approved.
    /// </summary>
    public class SignInSessionState
    {
        public SignInStatus Status { get; set; }
        public string Token { get; set; }
    }

    [JsonConverter(typeof(StringEnumConverter), typeof(CamelCaseNamingStrategy))]
    public enum SignInStatus
    {
        Pending,
        Approved,
        Refused,
        Expired
    }
}
