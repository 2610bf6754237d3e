namespace BranoTro.Evo.ConnectorRestLib;

/// <summary>
/// Product and build details, held as mutable static fields, so any code can overwrite them at run
/// time.
/// </summary>
public static class BuildVariables
{
    public static string Year = "2026";
    public static string Month = "July";
    public static string Product = "Garsavia Evo Connection Client";
    public static string Company = "Garsavia Ltd.";
    public static string Copyright = "Copyright (C) 2026 Bentley Systems, Inc.  All rights reserved.";
    public static string Description = "Desktop client for accessing Evo services.";
    /// <summary>
    /// Four-part version number: major, minor, build, revision.
    /// </summary>
    public static string FileVersion = "1.0.0.1083";
    public static string InformationVersion = "Garsavia Evo Connection Client July Release";
}
