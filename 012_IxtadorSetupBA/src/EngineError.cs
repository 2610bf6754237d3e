namespace Ixtador.Setup.BA;

/// <summary>
/// Enumeration of known engine errors.
/// </summary>
/// <remarks>
/// Because the numerical value of these errors is a public and fundamental part of the Windows
/// Installer API, each enumeration value must be explicitly assigned its numerical value here.
/// </remarks>
public enum EngineError
{
	None = 0,
	/// <summary>
	/// 1602 is the Windows Installer code for a user-canceled install.
	/// </summary>
	UserCanceled = 1602
}
