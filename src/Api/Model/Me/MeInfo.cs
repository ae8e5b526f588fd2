/*
 * The user's email and username, wrapped in Data as the API sends them.
 */
namespace JalsaVel.Api.Model.Me
{
    public class MeInfo
    {
        public string Email { get; set; }
        public string Username { get; set; }
    }

    public class MeInfoResponse
    {
        public MeInfo Data { get; set; }
    }
}
