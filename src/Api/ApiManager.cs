/*
 * Wraps the program's HTTP API. Each public method pairs an endpoint path and a response type and
 * passes them to send. Send builds the full URL, adds the version and bearer headers, serializes
 * any body as camel-case JSON and blocks on the shared client. A success body is deserialized into
 * the typed response. Any other status is logged at debug level and returns with Response left at
 * its default. Any exception returns status 0. The base address is rebuilt from the session's
 * command-line arguments on every call.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using JalsaVel.Adapter;
using JalsaVel.Api.Model;
using JalsaVel.Api.Model.Auth;
using JalsaVel.Api.Model.BannersNews;
using JalsaVel.Api.Model.Campaigns;
using JalsaVel.Api.Model.Diagnostic;
using JalsaVel.Api.Model.Discord;
using JalsaVel.Api.Model.Me;
using JalsaVel.Api.Model.MiningBonuses;
using JalsaVel.Api.Model.Notification;
using JalsaVel.Log;
using JalsaVel.Mining;
using JalsaVel.Session;
using JalsaVel.Util.Json;

namespace JalsaVel.Api
{
    /// <summary>
    /// The program's API. Every call blocks until the answer; a failed connection comes back with
    /// StatusCode 0.
    /// </summary>
    public static class ApiManager
    {
        /// <summary>
        /// Used whenever the session arguments give no API address.
        /// </summary>
        private const string DefaultApiUrl = "https://api.mining-app.example";

        /// <summary>
        /// One client is shared by all calls. A call lasting over 30 seconds throws, and send turns
        /// that into status 0.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public static CustomResponse<UpdateResponse> GetUpdate() => send<UpdateResponse>(HttpMethod.Get, "update");

        /// <summary>
        /// A null username or machine is sent as an empty value. Both are escaped so characters
        /// such as "&amp;" or spaces cannot split the query.
        /// </summary>
        public static CustomResponse<WorkerResponse> GetWorker(string username, string machine) =>
            send<WorkerResponse>(HttpMethod.Get, $"worker?username={Uri.EscapeDataString(username ?? "")}&machine={Uri.EscapeDataString(machine ?? "")}");

        public static CustomResponse<StatusResponse> GetStatus() => send<StatusResponse>(HttpMethod.Get, "status");

        public static CustomResponse<DiagnosticResponse> GetDiagnostic() => send<DiagnosticResponse>(HttpMethod.Get, "diagnostic");

        public static CustomResponse<BannersNewsResponse> GetBanersNews() => send<BannersNewsResponse>(HttpMethod.Get, "banners-news");

        public static CustomResponse<CampaignsResponse> GetCampaigns() => send<CampaignsResponse>(HttpMethod.Get, "campaigns");

        public static CustomResponse<CurrenciesResponse> GetCurrencies() => send<CurrenciesResponse>(HttpMethod.Get, "currencies");

        /// <summary>
        /// The body lists each adapter in AdapterManager.Adapters with its type name and RAM, plus
        /// each supported miner's name, for the server to rank.
        /// </summary>
        public static CustomResponse<CalculatorResponse> PostCalculator() => send<CalculatorResponse>(HttpMethod.Post, "calculator", new
        {
            Devices = AdapterManager.Adapters.Select(a => new { a.Name, Type = a.AdapterType.ToString(), Ram = a.AdapterRam }),
            Miners = MinerManager.SupportedMiners.Select(m => m.Name)
        });

        public static CustomResponse<NotificationResponse> GetNotification() => send<NotificationResponse>(HttpMethod.Get, "notifications");

        public static CustomResponse<DiscordResponse> GetDiscord() => send<DiscordResponse>(HttpMethod.Get, "discord");

        public static CustomResponse<MiningBonusesResponse> GetMiningBonuses() => send<MiningBonusesResponse>(HttpMethod.Get, "mining-bonuses");

        public static CustomResponse<MeInfoResponse> GetMeInfo() => send<MeInfoResponse>(HttpMethod.Get, "me");

        public static CustomResponse<MinersResponse> GetMiners() => send<MinersResponse>(HttpMethod.Get, "miners");

        public static CustomResponse<object> PostAnalytics(string eventName) => send<object>(HttpMethod.Post, "analytics", new { Event = eventName });

        /// <summary>
        /// type is "login" or "register".
        /// </summary>
        public static CustomResponse<SignInSession> PostSignInSession(string type) => send<SignInSession>(HttpMethod.Post, "auth/sessions", new { Type = type });

        /// <summary>
        /// The id is escaped so it stays a single path segment.
        /// </summary>
        public static CustomResponse<SignInSessionState> GetSignInSession(string id) => send<SignInSessionState>(HttpMethod.Get, $"auth/sessions/{Uri.EscapeDataString(id)}");

        /// <summary>
        /// "-a" with ":" and "-p" when given, else the production address. Read on each call.
        /// </summary>
        private static string getBaseUrl()
        {
            // Arguments may be null; the ?. check below treats that like a missing address.
            var arguments = SessionManager.SessionStorage.Arguments;
            if (string.IsNullOrEmpty(arguments?.ApiUrl))
            {
                return DefaultApiUrl;
            }
            // For example, address "A" with port "5000" gives "A:5000". A port given without an
            // address is ignored.
            return string.IsNullOrEmpty(arguments.Port) ? arguments.ApiUrl : $"{arguments.ApiUrl}:{arguments.Port}";
        }

        private static CustomResponse<T> send<T>(HttpMethod method, string path, object body = null)
        {
            // For example, path "status" becomes the base followed by "/api/v1/status". Query
            // strings arrive already inside path.
            string url = $"{getBaseUrl()}/api/v1/{path}";
            try
            {
                using var request = new HttpRequestMessage(method, url);
                if (SessionManager.SessionStorage.Version != null)
                {
                    request.Headers.Add("X-App-Version", SessionManager.SessionStorage.Version);
                }
                // The token is attached only while the session counts as a signed-in user.
                if (SessionManager.SessionStorage.IsUser)
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", SessionManager.SessionStorage.Token);
                }
                if (body != null)
                {
                    request.Content = new StringContent(JsonUtil.Serialize(body, JsonUtil.CaseType.CamelCase), Encoding.UTF8, "application/json");
                }

                // Blocks the calling thread until the answer arrives or the timeout throws.
                using var response = client.Send(request);
                // The status is kept for every answer, success or not, so a caller can tell an
                // error status from a lost connection, which is 0.
                var result = new CustomResponse<T> { StatusCode = (int)response.StatusCode };
                if (response.IsSuccessStatusCode)
                {
                    using var reader = new StreamReader(response.Content.ReadAsStream());
                    string json = reader.ReadToEnd();
                    // An empty success body leaves Response at its default, which is null for
                    // reference types.
                    if (json.Length > 0)
                    {
                        result.Response = JsonUtil.Deserialize<T>(json);
                    }
                }
                else
                {
                    LogManager.Debug($"{method} {url}: {result.StatusCode}");
                }
                return result;
            }
            catch (Exception e)
            {
                LogManager.Warn($"{method} {url} failed: {e.Message}");
                // Any exception thrown in the block, such as a timeout or a connection failure,
                // ends as status 0 with no Response.
                return new CustomResponse<T> { StatusCode = 0 };
            }
        }
    }
}
