/*
 * Outcomes of a conflict check; Error alone is negative, the rest count up from zero.
 */
namespace Ixtador.Setup.BA;

public enum CheckStatus
{
    Error = -1,
    NoConflict = 0,
    Conflict = 1,
    LicServerOld = 2
}
