namespace Honeywell.Printer.Configuration.EZ
{
    /// <summary>
    /// Bounds the configuration setters check values against.
    /// </summary>
    public static class UC
    {
        public const int Zero = 0;
        public const int Max2Byte_Unsigned = 65535;
    }
}
