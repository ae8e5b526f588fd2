using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace JalsaVel.Util
{
    public static class ArchiveUtil
    {
        /// <summary>
        /// With skipZipFolder, when every entry lies in one top folder, that folder is dropped, so
        /// "xmrig-6.0/xmrig" lands as dir/xmrig.
        /// </summary>
        public static void ExtractToDirectory(string zip, string dir, bool overwrite, bool skipZipFolder)
        {
            using var archive = ZipFile.OpenRead(zip);
            var prefix = skipZipFolder ? getSingleTopFolder(archive) : null;
            var root = Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(root);

            foreach (var entry in archive.Entries)
            {
                var name = entry.FullName.Replace('\\', '/');
                if (prefix != null)
                {
                    name = name.Substring(prefix.Length);
                }
                if (name.Length == 0)
                {
                    continue;
                }

                var target = Path.GetFullPath(Path.Combine(root, name));
                if (!target.StartsWith(root, StringComparison.Ordinal))
                {
                    throw new IOException($"Entry {entry.FullName} is outside {dir}");
                }
                if (name.EndsWith("/"))
                {
                    Directory.CreateDirectory(target);
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                entry.ExtractToFile(target, overwrite);
            }
        }

        /// <summary>
        /// "top/" when all entries are under the folder "top", else null.
        /// </summary>
        private static string getSingleTopFolder(ZipArchive archive)
        {
            var names = archive.Entries.Select(e => e.FullName.Replace('\\', '/')).ToList();
            if (names.Count == 0 || names.Any(n => !n.Contains('/')))
            {
                return null;
            }
            var tops = names.Select(n => n.Substring(0, n.IndexOf('/') + 1)).Distinct().ToList();
            return tops.Count == 1 ? tops[0] : null;
        }
    }
}
