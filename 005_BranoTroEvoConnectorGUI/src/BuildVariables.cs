namespace BranoTro.Evo.ConnectorGUI
{
    /// <summary>
    /// Fields are static and not readonly, so any code can overwrite them at run time.
    /// </summary>
    public static class BuildVariables
    {
        public static string Year = "2026";
        public static string Month = "July";
        public static string Product = "Garsavia Evo Connection Client";
        public static string Company = "Garsavia Ltd.";
        public static string Copyright = "Copyright (C) 2026 Bentley Systems, Inc.  All rights reserved.";
        public static string Description = "Desktop client for accessing Evo services.";
        public static string FileVersion = "1.0.0.1083";
        public static string InformationVersion = "Garsavia Evo Connection Client July Release";
    }
}
