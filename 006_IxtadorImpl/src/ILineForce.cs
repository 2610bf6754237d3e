/*
 * Contract for computing a line force and a shear force into supplied matrices from intersection
 * begin and end points, mobilized shear direction and column base inclination and normal.
 */
namespace Ixtador.Impl
{
    public interface ILineForce
    {
        void CalculateForce(IMatrix force, IMatrix ptIntersectBeginEnd, double mobilizedShearDirection, double columnBaseInclination, IMatrix columnBaseNormalVector);
        /// <summary>
        /// Takes the same inputs as CalculateForce, differing only in the matrix it is given first.
        /// </summary>
        void CalculateShearForce(IMatrix shearForce, IMatrix ptIntersectBeginEnd, double mobilizedShearDirection, double columnBaseInclination, IMatrix columnBaseNormalVector);
    }
}
