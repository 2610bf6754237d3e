/*
 * Kinds of prerequisite failure; None is listed first, so it is the zero default.
 */
namespace Ixtador.Setup.BA;

public enum InstallationPrerequisiteFailureType
{
	None,
	MissingAvx
}
