using JalsaVel.Log;
using System;
using System.Diagnostics;

namespace JalsaVel.Process
{
    public static class ProcessHandler
    {
        /// <summary>
        /// Runs the command line through the system shell and returns its standard output. A
        /// missing command gives an empty output; its error text is logged at debug level.
        /// </summary>
        public static string Exec(string commandLine)
        {
            var startInfo = OperatingSystem.IsWindows()
                ? new ProcessStartInfo("cmd.exe", "/c " + commandLine)
                : new ProcessStartInfo("/bin/sh", new[] { "-c", commandLine });
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;

            using var process = System.Diagnostics.Process.Start(startInfo);
            var error = process.StandardError.ReadToEndAsync();
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            if (!string.IsNullOrWhiteSpace(error.Result))
            {
                LogManager.Debug($"{commandLine}: {error.Result.Trim()}");
            }
            return output;
        }

        /// <summary>
        /// Opens the address in the system's browser without waiting for it.
        /// </summary>
        public static void OpenUrl(string url)
        {
            try
            {
                ProcessStartInfo startInfo;
                switch (Util.Diagnostic.GetOS())
                {
                    case Util.Diagnostic.SystemType.Windows:
                        startInfo = new ProcessStartInfo(url) { UseShellExecute = true };
                        break;
                    case Util.Diagnostic.SystemType.MacOS:
                        startInfo = new ProcessStartInfo("open", new[] { url });
                        break;
                    default:
                        startInfo = new ProcessStartInfo("xdg-open", new[] { url });
                        break;
                }
                System.Diagnostics.Process.Start(startInfo)?.Dispose();
            }
            catch (Exception e)
            {
                LogManager.Error($"Cannot open {url}", e);
            }
        }
    }
}
