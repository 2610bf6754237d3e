namespace BranoTro.Evo.WinApiUtils
{
    /// <summary>
    /// DPI settings that the connector's host hands over on its command line.
    /// </summary>
    public static class DpiUtils
    {
        /// <summary>
        /// The high DPI modes a process can run in (the same members as System.Windows.Forms.HighDpiMode).
        /// </summary>
        public enum HighDpiMode
        {
            DpiUnaware,
            SystemAware,
            PerMonitor,
            PerMonitorV2,
            DpiUnawareGdiScaled
        }
    }
}
