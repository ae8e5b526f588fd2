using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace JalsaVel.Session.Model
{
    /// <summary>
    /// The API's state. Connecting, the default, means no answer yet. The API sends the names in
    /// lower case ("online", "maintenance").
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), typeof(CamelCaseNamingStrategy))]
    public enum Status
    {
        Connecting,
        Online,
        Maintenance,
        Offline
    }
}
