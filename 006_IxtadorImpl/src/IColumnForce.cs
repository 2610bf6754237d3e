/*
 * Contract for computing a column force from location, unfactored slice weight and mobilized shear
 * direction.
 */
namespace Ixtador.Impl
{
    public interface IColumnForce
    {
        void CalculateForce(IMatrix force, IMatrix location, double unfactoredSliceWeight, double mobilizedShearDirection);
    }
}
