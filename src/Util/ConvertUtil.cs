namespace JalsaVel.Util
{
    public static class ConvertUtil
    {
        /// <summary>
        /// Upper-case hex, left-padded with zeros to width: DecToHex(4318, 4) is "10DE".
        /// </summary>
        public static string DecToHex(long value, int width)
        {
            return value.ToString("X" + width);
        }
    }
}
