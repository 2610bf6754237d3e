/*
 * Contract for converting a value of a named unit kind between two named unit systems.
 */
namespace Ixtador.Impl
{
    public interface IUnits
    {
        double ConvertBetweenUnitSets(string unitKind, double value, string unitSystemFrom, string unitSystemTo);
    }
}
