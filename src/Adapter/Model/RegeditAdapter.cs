namespace JalsaVel.Adapter.Model
{
    public class RegeditAdapter
    {
        /// <summary>
        /// Upper-case "PCI\VEN_xxxx&amp;DEV_xxxx", contained in the adapter's PNP device id.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// In MB.
        /// </summary>
        public long Ram { get; set; }
    }
}
