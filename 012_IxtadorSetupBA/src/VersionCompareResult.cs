namespace Ixtador.Setup.BA;

internal enum VersionCompareResult
{
	/// <summary>
	/// Values count up from zero, so NotInstalled is the default.
	/// </summary>
	NotInstalled,   // No installed version found
	OlderInstalled, // Installed version is older than bundle
	SameVersion,    // Installed version equals bundle version
	NewerInstalled, // Installed version is newer than bundle
	ParseError      // Could not parse version strings
}
