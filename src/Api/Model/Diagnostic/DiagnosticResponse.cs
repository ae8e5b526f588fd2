/*
 * API answer to the diagnostic request: whether diagnostics are enabled.
 */
namespace JalsaVel.Api.Model.Diagnostic
{
    public class DiagnosticResponse
    {
        public bool Enabled { get; set; }
    }
}
