/*
 * Holds compile-time version and product strings and feeds two of them to the assembly attributes
 * below, so the assembly and file versions are built from the same four parts. Because every
 * member is const, each value is fixed into the using code when that code is compiled.
 */
using System.Reflection;

[assembly: AssemblyVersion(Ixtador.VersionInfo.AssemblyVersion)]
[assembly: AssemblyFileVersion(Ixtador.VersionInfo.Win32FileVersion)]

namespace Ixtador;
public static class VersionInfo
{
    //this is the version of the copyright
    public const string CopyrightYear = "2026";
 
    //this is the marketing version
    public const string VersionMarketing = "2026.1.0";

    //win32 version resources = major . minor . revision . build
    public const string VersionMajor = "26";
    public const string VersionMinor = "1";
    public const string VersionRevision = "0";
    public const string VersionBuild = "1261";

    //a marketing friendly string of the version
    public const string StrVersionNumber = "September 2026 Release";

    public const string AssemblyTitle = "GeoStudio 2026.1.0 Required File";
    public const string AssemblyDescription = "GeoStudio 2026.1.0 Required File";
    public const string AssemblyCompany = "Bentley Systems, Incorporated.";
    public const string AssemblyProduct = "GeoStudio 2026.1.0";
    public const string AssemblyCopyright = "Copyright © 2026. Bentley Systems, Incorporated.  All rights reserved.";
    /// <summary>
    /// Joins the four parts with dots, giving 26.1.0.1261; each part must stay numeric for
    /// AssemblyVersion to accept it.
    /// </summary>
    public const string AssemblyVersion = VersionMajor + "." + VersionMinor + "." + VersionRevision + "." + VersionBuild;
    public const string Win32FileVersion = VersionMajor + "." + VersionMinor + "." + VersionRevision + "." + VersionBuild;
    /// <summary>
    /// The product version is the release name, not the dotted number.
    /// </summary>
    public const string Win32ProductVersion = StrVersionNumber;
}
