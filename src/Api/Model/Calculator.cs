using System.Collections.Generic;
using JalsaVel.Adapter;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace JalsaVel.Api.Model
{
    public class CalculatorMiner
    {
        /// <summary>
        /// BaseMiner.Name of a posted miner.
        /// </summary>
        public string Miner { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public AdapterManager.AdapterType AdapterType { get; set; }
        public double Profit { get; set; }
    }

    /// <summary>
    /// The posted miners ranked, most profitable first.
    /// </summary>
    public class CalculatorResponse
    {
        public List<CalculatorMiner> Data { get; set; }
    }
}
