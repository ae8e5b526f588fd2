/*
 * The worker's current funds from the API, in BTC and USD, wrapped in Data.
 */
namespace JalsaVel.Api.Model
{
    public class Worker
    {
        public double CurrentFundsBtc { get; set; }
        public double CurrentFundsUsd { get; set; }
    }

    public class WorkerResponse
    {
        public Worker Data { get; set; }
    }
}
