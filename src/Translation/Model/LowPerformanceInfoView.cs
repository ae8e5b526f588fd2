/*
 * Prompts for the low-performance info view, pointing to Play and Earn, the benchmark and a task.
 */
namespace JalsaVel.Translation.Model
{
    public class LowPerformanceInfoView
    {
        public string GoToPlayAndEarn { get; set; }
        public string GoToBenchmark { get; set; }
        public string WantToKnowMore { get; set; }
        public string WeHaveTask { get; set; }
    }
}
