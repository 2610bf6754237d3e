namespace BranoTro.Evo.Connector.UiAdapters
{
    public static class TimeFormattingTool
    {
        /// <summary>
        /// Display format for the last published column, used only for showing the time.
        /// </summary>
        private static readonly string _VIEW_FORMAT = "MMM dd, yyyy HH:mm";
        /// <summary>
        /// The literal Z after unquoted HH:mm:ss is correct only because the value is converted to
        /// UTC before formatting.
        /// </summary>
        private static readonly string _EVO_TIME = "yyyy-MM-ddTHH:mm:ssZ";

        /// <summary>
        /// This function takes a Evo formatted time string and updates it to represent the local timezone.
        /// If the parse fails for any reason, it will return the UnixEpoch time
        /// </summary>
        /// <param name="evoTime">Time in format yyyy-MM-ddTHH:mm:ssZ</param>
        /// <returns>Parsed time or UnixEpoch</returns>
        public static DateTime ToLocalTime(string evoTime)
        {
            DateTime dateTime;

            // DateTime.Parse converts a trailing Z to local time already, so ToLocalTime leaves
            // that value as it is.
            try
            {
                dateTime = DateTime.Parse(evoTime);
                dateTime = dateTime.ToLocalTime();
            }
            catch
            {
                // Unparseable text becomes the Unix epoch rather than an exception, so a bad value
                // shows as that date instead of an empty cell.
                dateTime = DateTime.UnixEpoch;
            }

            return dateTime;
        }

        public static string ToEvoTime(DateTime dateTime)
        {
            return dateTime.ToUniversalTime().ToString(_EVO_TIME);
        }

        public static string GetViewFormat()
        {
            return _VIEW_FORMAT;
        }
    }
}
