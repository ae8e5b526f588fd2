using System.Collections.Generic;

namespace JalsaVel.Configuration
{
    public class Benchmark
    {
        public BenchmarkType BenchmarkType { get; set; } = BenchmarkType.AUTO;
        /// <summary>
        /// Names (BaseMiner.Name) of the enabled miners.
        /// </summary>
        public List<string> Miners { get; set; } = new List<string>();
    }
}
