using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.IO;

namespace JalsaVel.Util.Json
{
    public static class JsonUtil
    {
        public enum CaseType
        {
            CamelCase
        }

        /// <summary>
        /// Without a case type, property names are written as declared.
        /// </summary>
        public static string Serialize(object value, CaseType? caseType = null)
        {
            var settings = new JsonSerializerSettings();
            if (caseType == CaseType.CamelCase)
            {
                settings.ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() };
            }
            return JsonConvert.SerializeObject(value, settings);
        }

        /// <summary>
        /// Property names match case-insensitively, so camelCase and PascalCase both read.
        /// </summary>
        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static Translation.Model.Translation DeserializeTranslation(string iso)
        {
            var resource = $"JalsaVel.Translation.Lang.{iso}.json";
            using var stream = typeof(JsonUtil).Assembly.GetManifestResourceStream(resource)
                ?? throw new FileNotFoundException($"No embedded translation {resource}");
            using var reader = new StreamReader(stream);
            return Deserialize<Translation.Model.Translation>(reader.ReadToEnd());
        }
    }
}
