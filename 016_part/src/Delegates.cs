/*
 * Signatures by which the add-in methods are called; all but FnCalculate return nothing, and most
 * pass Ixtador's Matrix objects along with plain doubles.
 */
using Ixtador;

namespace ixtador.external.impl
{
  // The add-in methods as the solver calls them.
  internal delegate void FnInitialize();
  internal delegate double FnCalculate(double time);
  internal delegate void FnCalculateLocalizedForce(Matrix force, Matrix location, double unfactoredColumnWeight, double mobilizedShearDirection);
  internal delegate void FnCalculateForce(Matrix force, Matrix ptIntersectBeginEnd, double mobilizedShearDirection, double columnBaseInclination, Matrix columnBaseNormalVector);
  internal delegate void FnCalculateShearForce(Matrix shearForce, Matrix ptIntersectBeginEnd, double mobilizedShearDirection, double columnBaseInclination, Matrix columnBaseNormalVector);
  internal delegate void FnUpdateStresses();
  internal delegate void FnCalculateMatrix(Matrix result);
}
