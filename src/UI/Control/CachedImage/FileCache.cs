using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using JalsaVel.Log;
using JalsaVel.Util;

namespace JalsaVel.UI.Control.CachedImage
{
    /// <summary>
    /// Downloaded images kept in the data folder, one file per address.
    /// </summary>
    public static class FileCache
    {
        private static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// The cached bytes of the address, downloaded and stored first when missing; null when
        /// they can't be had.
        /// </summary>
        public static async Task<MemoryStream> HitAsync(string url)
        {
            try
            {
                string path = getPath(url);

                if (File.Exists(path))
                {
                    return new MemoryStream(await File.ReadAllBytesAsync(path));
                }

                byte[] data = await client.GetByteArrayAsync(url);
                Directory.CreateDirectory(Constants.ImageCache);
                await File.WriteAllBytesAsync(path, data);

                return new MemoryStream(data);
            }
            catch (Exception e)
            {
                LogManager.Warn(e);
                return null;
            }
        }

        public static void RemoveDamagedFile(string url)
        {
            string path = getPath(url);

            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        private static string getPath(string url)
        {
            string name = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(url)));
            return Path.Combine(Constants.ImageCache, name);
        }
    }
}
