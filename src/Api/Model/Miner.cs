using System.Collections.Generic;
using Newtonsoft.Json;

namespace JalsaVel.Api.Model
{
    public class Miner
    {
        public string Version { get; set; }
        public string Url { get; set; }
        public List<string> AlternateUrls { get; set; }
        /// <summary>
        /// Failed downloads per address of AlternateUrls; filled by the downloading view.
        /// </summary>
        [JsonIgnore]
        public int[] DownloadingFailures { get; set; }
        /// <summary>
        /// "sha256:&lt;hex&gt;" or null.
        /// </summary>
        public string Checksum { get; set; }
        public long Size { get; set; }
    }

    public class MinersResponse
    {
        public List<Miner> Data { get; set; }
    }
}
