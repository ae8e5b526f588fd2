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
            var field = typeof(Environment).GetField("s_commandLineArgs", BindingFlags.NonPublic | BindingFlags.Static);
            var savedLine = field.GetValue(null);
            var savedArguments = SessionManager.SessionStorage.Arguments;
            try
            {
                field.SetValue(null, new[] { "JalsaVel", "-a", "http://localhost", "-p", "5123", "-dd" });
                SessionManager.Init();
                var arguments = SessionManager.SessionStorage.Arguments;
                Assert.Equal("http://localhost", arguments.ApiUrl);
                Assert.Equal("5123", arguments.Port);
                Assert.Equal("-dd", arguments.Debug);
            }
            finally
            {
                field.SetValue(null, savedLine);
                SessionManager.SessionStorage.Arguments = savedArguments;
            }
        }
    }
}
