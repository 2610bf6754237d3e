namespace BranoTro.Evo.ConnectorRestLib;

using System;

// Detects whether the code runs inside an xUnit test host by looking for
// loaded assemblies whose name starts with "xunit".

internal static class XUnitDetector
{
    /// <summary>
    /// The scan runs once, on first use of the class, so assemblies loaded later are never seen and
    /// the result stays fixed.
    /// </summary>
    static XUnitDetector()
    {
        foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            // The name is lowercased first so any casing of the prefix matches; a null full name
            // counts as no match.
            if (assembly.FullName?.ToLowerInvariant().StartsWith("xunit") ?? false)
            {
                _runningFromXUnit = true;
                return;
            }
        }
    }

    // Returns true when an xUnit assembly is loaded in the current application domain, false otherwise.

    public static bool IsUnitTest => _runningFromXUnit;

    private static bool _runningFromXUnit = false;

}
