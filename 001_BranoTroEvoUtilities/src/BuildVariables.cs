namespace BranoTro.Evo.Utilities
{
    /// <summary>
    /// Variables that are replaced by build system
    /// Kept in sync with scripts\win\Version.props
    /// </summary>
    public static class BuildVariables
    {
        public static string Year = "2026";
        public static string Month = "July";

        public static string Product = "Garsavia Evo Connection Client";
        public static string Company = "Garsavia Ltd.";
        /// <summary>
        /// Static initializers run in declaration order, so Year must stay above this line;
        /// otherwise it is still null here and the year drops out of the text.
        /// </summary>
        public static string Copyright = "Copyright (C) " + Year + " Bentley Systems, Inc.  All rights reserved.";
        public static string Description = "Desktop client for accessing Evo services.";
        public static string FileVersion = "1.0.0.1083";
        public static string InformationVersion = Product + " " + Month + " Release";
    }
}
