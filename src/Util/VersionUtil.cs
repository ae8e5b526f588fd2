namespace JalsaVel.Util
{
    public static class VersionUtil
    {
        public static string GetVersion()
        {
            return typeof(VersionUtil).Assembly.GetName().Version.ToString(3);
        }

        public static string GetChannel()
        {
            return "release";
        }
    }
}
