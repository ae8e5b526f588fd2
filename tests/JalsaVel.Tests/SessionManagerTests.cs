/*
 * Parses a chosen command line through SessionManager.Init by swapping the private cached argument
 * array of System.Environment. It then calls the private IsCorrectEndpoint on addresses written
 * into the parsed Arguments. The finally restores both the array and the Arguments object for
 * other tests.
 */
using System;
using System.Reflection;
using JalsaVel.Session;
using Xunit;

namespace JalsaVel.Tests
{
    public class SessionManagerTests
    {
        [Fact]
        public void CommandLineLandsInArguments()
        {
            TestEnv.Init();
            // This private static field of System.Environment holds the cached arguments. Writing
            // it makes Init see the array set below.
            var field = typeof(Environment).GetField("s_commandLineArgs", BindingFlags.NonPublic | BindingFlags.Static);
            var savedLine = field.GetValue(null);
            var savedArguments = SessionManager.SessionStorage.Arguments;
            try
            {
                // The first element is the program name. The parsed values follow, and the debug
                // flag is kept as written.
                field.SetValue(null, new[] { "JalsaVel", "-a", "http://localhost", "-p", "5123", "-dd" });
                SessionManager.Init();
                var arguments = SessionManager.SessionStorage.Arguments;
                Assert.Equal("http://localhost", arguments.ApiUrl);
                Assert.Equal("5123", arguments.Port);
                Assert.Equal("-dd", arguments.Debug);

                // Init checks the address it has just stored in Arguments.
                var endpoint = typeof(SessionManager).GetMethod("IsCorrectEndpoint", BindingFlags.NonPublic | BindingFlags.Static);
                // The assignment stores each address in Arguments and passes the same value,
                // matching how Init checks what it stored.
                bool accepted(string url) => (bool)endpoint.Invoke(null, new object[] { arguments.ApiUrl = url });
                Assert.True(accepted("https://api.mining-app.example"));
                // A host that only ends with the same name, with no dot before it, is rejected.
                Assert.False(accepted("https://evilmining-app.example"));
            }
            finally
            {
                field.SetValue(null, savedLine);
                SessionManager.SessionStorage.Arguments = savedArguments;
            }
        }
    }
}
