/*
 * The latest update from the API, wrapped in Data: its version, creation time, changelog text and
 * URL.
 */
using System;

namespace JalsaVel.Api.Model
{
    public class Update
    {
        public string Version { get; set; }
        public DateTime CreatedAt { get; set; }
        public string Changelog { get; set; }
        public string Url { get; set; }
    }

    public class UpdateResponse
    {
        public Update Data { get; set; }
    }
}
