/*
 * Builds and owns the single session state. Init parses command-line flags into Arguments, records
 * version and channel, then loads the auth token and, for a signed-in user, a cached MeInfo from
 * disk. CacheMeInfo keeps MeInfo in step with new data, raising a refresh event and rewriting the
 * cache file only when the serialized content differs. IsCorrectEndpoint checks the -a API
 * address, and a failed check ends the process.
 */
using JalsaVel.Api.Model.Me;
using JalsaVel.Util;
using System;
using System.IO;
using System.Linq;

namespace JalsaVel.Session
{
    class SessionManager
    {
        /// <summary>
        /// Created when the type initializes, so the SessionStorage property is never null, though
        /// Arguments stays null until Init runs.
        /// </summary>
        private static Model.SessionStorage sessionStorage = new Model.SessionStorage();

        public static void Init()
        {
            SessionStorage.Arguments = new Model.Arguments();
            
            sessionStorage.Version = Util.VersionUtil.GetVersion();
            sessionStorage.Channel = Util.VersionUtil.GetChannel();
            // Index 0 of GetCommandLineArgs is the program itself. The value after a flag is also
            // visited by the switch, but it matches no case unless it equals a flag.
            for (int i = 0; i < Environment.GetCommandLineArgs().Length; i++)
            {
                switch (Environment.GetCommandLineArgs()[i])
                {
                    case "-a":
                        {
                            // A trailing -a with no value leaves ApiUrl null, and the check below
                            // then rejects it.
                            if (i + 1 < Environment.GetCommandLineArgs().Length)
                            {
                                SessionStorage.Arguments.ApiUrl = Environment.GetCommandLineArgs()[i + 1];
                            }

                            // The check runs for every -a. A failing address logs an error and
                            // exits with code 0 before any later argument is read.
                            if (!IsCorrectEndpoint(SessionStorage.Arguments.ApiUrl))
                            {
                                Log.LogManager.Error("Incorrect params");
                                Environment.Exit(0);
                            }
                            break;
                        }
                    case "-p":
                        {
                            // Port is stored without checks; a trailing -p leaves it null.
                            if (i + 1 < Environment.GetCommandLineArgs().Length)
                            {
                                SessionStorage.Arguments.Port = Environment.GetCommandLineArgs()[i + 1];
                            }
                            break;
                        }
                    case "-d":
                    case "-dd":
                    {
                        // Stores the flag text itself, so Debug reads "-d" or "-dd", and the last
                        // such flag wins.
                        SessionStorage.Arguments.Debug = Environment.GetCommandLineArgs()[i];
                        break;
                    }
                    case "-dw":
                    {
                        SessionStorage.Arguments.DebugWindow = true;
                        break;
                    }
                }
            }
            // A failing token lookup or cache read only leaves Token or MeInfo unset and is logged
            // as a warning, so startup continues.
            try
            {
                sessionStorage.Token = Auth.AuthManager.GetToken();
                if (sessionStorage.IsUser)
                {
                    var cachedMeInfo = GetCachedMeInfo();
                    // A missing or unreadable cache gives null, which keeps whatever MeInfo is
                    // already present.
                    if (cachedMeInfo != null)
                    {
                        sessionStorage.MeInfo = cachedMeInfo;
                    }
                }
            }
            catch (Exception e)
            {
                Log.LogManager.Warn(e);
            }
        }

        public static void CacheMeInfo(MeInfo meInfo)
        {
            // Compares serialized JSON rather than references, so an equal but newly fetched
            // object returns early, with no event and no file write.
            if (sessionStorage.MeInfo != null && Util.Json.JsonUtil.Serialize(meInfo) == Util.Json.JsonUtil.Serialize(sessionStorage.MeInfo))
            {
                return;
            }
            try
            {
                sessionStorage.MeInfo = meInfo;
                // The event fires before the file write, so listeners already see the new MeInfo
                // even if writing the cache then fails and is only logged.
                Event.EventHelper.RaiseOnMeInfoRefreshed();
                var meString = Util.Json.JsonUtil.Serialize(meInfo);
                File.WriteAllText(Constants.MeInfoCache, meString);
            }
            catch (Exception e)
            {
                Log.LogManager.Warn(e);
            }
        }

        private static MeInfo GetCachedMeInfo()
        {
            try
            {
                // Gives null when the file is absent or when reading or deserializing throws; Init
                // treats null as no cache.
                if (File.Exists(Constants.MeInfoCache))
                {
                    return Util.Json.JsonUtil.Deserialize<Api.Model.Me.MeInfo>(File.ReadAllText(Constants.MeInfoCache));
                }
            }
            catch (Exception e)
            {
                Log.LogManager.Warn(e);
            }
            return null;
        }

        private static bool IsCorrectEndpoint(string url)
        {  
            if (url == "http://localhost")
            {
                return true;
            }

            if (string.IsNullOrEmpty(url))
            {
                return false;
            }
            if (!url.StartsWith("https://"))
            {
                return false;
            }
            if (url.Count(x => x == '/') != 2)
            {
                return false;
            }
            // Any percent sign is rejected, so encoded characters cannot appear in the address.
            if (url.Count(x => x == '%') > 0)
            {
                return false;
            }
            // The host must be one of the two listed domains or a subdomain of one.
            string host = "." + (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) ? uri.Host : "");
            // The leading dot lets the bare domain match as well as its subdomains, while a host
            // that ends in the same letters without a dot before the suffix fails. An unparsable
            // URL leaves just ".", which matches neither suffix.
            if (!host.EndsWith(".mining-app.example") && !host.EndsWith(".mining-app-dev.example"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the same instance that Init writes through the field, so callers read the state
        /// Init built.
        /// </summary>
        public static Model.SessionStorage SessionStorage => sessionStorage;
    }
}
