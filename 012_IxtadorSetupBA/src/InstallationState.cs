namespace Ixtador.Setup.BA;

/// <summary>
/// Enumeration of possible states of an install.
/// </summary>
public enum InstallationState
{
	/// <summary>
	/// Initializing is value zero, the default for an unset state.
	/// </summary>
	Initializing,
	LanguageSelection,
	DetectedAbsent,
	DetectedPresent,
	DetectedNewer,
	DetectedOlder,
	Applying,
	Applied,
	Failed,
    TrustedStorageCheck
}
