/*
 * Checks ApiManager and NetworkClient against the local API server started by ApiServerFixture.
 */
using System.IO;
using JalsaVel.Api;
using JalsaVel.Network;
using Xunit;

namespace JalsaVel.Tests
{
    public class ApiTests
    {
        [Fact]
        public void ServerDownGivesNon200Response()
        {
            using (new ApiServerFixture())
            {
                Assert.Equal(200, ApiManager.GetStatus().StatusCode);
            }

            // The fixture's address stays in the session arguments after Dispose stops the server,
            // so this request reaches nothing and must report a non-200 code with a null Response.
            var status = ApiManager.GetStatus();

            Assert.NotEqual(200, status.StatusCode);
            Assert.Null(status.Response);
        }

        [Fact]
        public void GetContentLengthReadsHeadOrFails()
        {
            using var api = new ApiServerFixture();

            Assert.Equal(new FileInfo(Path.Combine(api.Folder, "files", "banner.png")).Length, NetworkClient.GetContentLength(api.Url("/files/banner.png")));
            // A missing file must give zero or a negative length.
            Assert.True(NetworkClient.GetContentLength(api.Url("/files/missing.zip")) <= 0);
        }
    }
}
