namespace JalsaVel.Api
{
    /// <summary>
    /// An API answer: the HTTP status (0 when no answer came) and, on success, the body.
    /// </summary>
    public class CustomResponse<T>
    {
        public int StatusCode { get; set; }
        public T Response { get; set; }
    }
}
