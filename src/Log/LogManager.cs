using JalsaVel.Session;
using JalsaVel.Util;
using Serilog;
using Serilog.Events;
using System;

namespace JalsaVel.Log
{
    /// <summary>
    /// Writes to the log file in the data folder and the console once Init has run. Before that,
    /// warnings and errors go to the standard error stream and the rest is dropped.
    /// </summary>
    public static class LogManager
    {
        // Messages are passed as a property, so braces in them (JSON) are not read as a template.
        private const string Template = "{Message:l}";

        private static bool initialized;

        public static void Init()
        {
            var level = LogEventLevel.Information;
            switch (SessionManager.SessionStorage.Arguments?.Debug)
            {
                case "-d":
                    level = LogEventLevel.Debug;
                    break;
                case "-dd":
                    level = LogEventLevel.Verbose;
                    break;
            }

            // A second Init replaces the logger, so the file held by the first is released.
            Serilog.Log.CloseAndFlush();
            Serilog.Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Is(level)
                .WriteTo.File(Constants.LogFile)
                .WriteTo.Console()
                .CreateLogger();
            initialized = true;
        }

        public static void Debug(string message)
        {
            Serilog.Log.Debug(Template, message);
        }

        public static void Info(string message)
        {
            Serilog.Log.Information(Template, message);
        }

        public static void Warn(string message)
        {
            if (!initialized)
            {
                Console.Error.WriteLine("WARN " + message);
                return;
            }
            Serilog.Log.Warning(Template, message);
        }

        public static void Warn(Exception exception)
        {
            if (!initialized)
            {
                Console.Error.WriteLine("WARN " + exception);
                return;
            }
            Serilog.Log.Warning(exception, Template, exception.Message);
        }

        public static void Error(string message)
        {
            if (!initialized)
            {
                Console.Error.WriteLine("ERROR " + message);
                return;
            }
            Serilog.Log.Error(Template, message);
        }

        public static void Error(string message, Exception exception)
        {
            if (!initialized)
            {
                Console.Error.WriteLine("ERROR " + message + " " + exception);
                return;
            }
            Serilog.Log.Error(exception, Template, message);
        }
    }
}
