/*
 * The API status answer: a Status enum value sent as its name, plus a URL.
 */
using JalsaVel.Session.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace JalsaVel.Api.Model
{
    public class StatusResponse
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public Status Api { get; set; }
        public string Url { get; set; }
    }
}
