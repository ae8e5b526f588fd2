/*
 * The benchmark modes: AUTO is the only one and also the default.
 */
namespace JalsaVel.Configuration
{
    public enum BenchmarkType
    {
        AUTO
    }
}
