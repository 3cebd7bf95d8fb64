namespace Honeywell.Printer.Configuration.EZ
{
    /// <summary>
    /// Results returned by the configuration setters.
    /// </summary>
    public static class SD
    {
        public const int Ok = 0;
        public const int Error = -1;
    }
}
