/*
 * Asks a server for a resource's size with a HEAD request on one shared client with a 30-second
 * timeout, giving -1 instead of throwing whenever no size comes back.
 */
using System;
using System.Net.Http;
using JalsaVel.Log;

namespace JalsaVel.Network
{
    public static class NetworkClient
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>
        /// The size a HEAD request reports; -1 when the address does not answer with 2xx and a
        /// Content-Length.
        /// </summary>
        public static long GetContentLength(string url)
        {
            try
            {
                using var request = new HttpRequestMessage(HttpMethod.Head, url);
                using var response = client.Send(request);
                if (response.IsSuccessStatusCode)
                {
                    // A 2xx answer without a Content-Length header also gives -1, so callers can't
                    // tell it from a failed request.
                    return response.Content.Headers.ContentLength ?? -1;
                }
                LogManager.Warn($"HEAD {url}: {(int)response.StatusCode}");
            }
            catch (Exception e)
            {
                LogManager.Warn($"HEAD {url} failed: {e.Message}");
            }
            return -1;
        }
    }
}
