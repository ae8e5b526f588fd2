using System;
using System.IO;
using System.Security.Cryptography;

namespace JalsaVel.Util
{
    public static class Cryptography
    {
        /// <summary>
        /// The file's SHA-256 as upper-case hex.
        /// </summary>
        public static string GetSha256Checksum(string path)
        {
            using var stream = File.OpenRead(path);
            return Convert.ToHexString(SHA256.HashData(stream));
        }
    }
}
