// Stand-in for the native half of the bridge Ixtador.MngSrv.Interop (the solver's geosynthetic
// reinforcement force, which can't be had here). Of the properties the add-in hands over it uses the
// tensile capacity, its reduction factor and the force orientation: the force is the factored tensile
// capacity (capacity / reduction factor), pointed between the reinforcement's axis (force
// orientation 0) and the column base (1).
// ptIntersectBeginEnd holds one point a row: the slip surface intersection, the begin and the end
// of the reinforcement; the force pulls toward the end. Result matrices are vectors (row or column).
using System;
using Ixtador.Impl;

namespace ixtador.mngsrv.impl
{
  public abstract class ReinforcementGeosynthetic : ILineForce
  {
    private readonly double factoredTensileCapacity;
    private readonly double forceOrientation;

    protected ReinforcementGeosynthetic(double tensileCapacity, double tensileCapacityReductionFactor, double forceOrientation)
    {
      factoredTensileCapacity = tensileCapacity / tensileCapacityReductionFactor;
      this.forceOrientation = forceOrientation;
    }

    public void CalculateForce(IMatrix force, IMatrix ptIntersectBeginEnd, double mobilizedShearDirection, double columnBaseInclination, IMatrix columnBaseNormalVector)
    {
      double[] f = Force(ptIntersectBeginEnd, columnBaseNormalVector, out _);
      for (int i = 0; i < f.Length; ++i)
        Set(force, i, f[i]);
    }

    public void CalculateShearForce(IMatrix shearForce, IMatrix ptIntersectBeginEnd, double mobilizedShearDirection, double columnBaseInclination, IMatrix columnBaseNormalVector)
    {
      // The part of the force that lies in the column base.
      double[] f = Force(ptIntersectBeginEnd, columnBaseNormalVector, out double[] n);
      double fn = Dot(f, n);
      for (int i = 0; i < f.Length; ++i)
        Set(shearForce, i, f[i] - fn * n[i]);
    }

    private double[] Force(IMatrix points, IMatrix normal, out double[] n)
    {
      int dim = points.Columns;
      var axis = new double[dim];
      n = new double[dim];
      for (int i = 0; i < dim; ++i)
      {
        axis[i] = points[2, i] - points[1, i];
        n[i] = normal.Rows > 1 ? normal[i, 0] : normal[0, i];
      }
      Normalize(axis);
      Normalize(n);
      double an = Dot(axis, n);
      var along = new double[dim];
      for (int i = 0; i < dim; ++i)
        along[i] = axis[i] - an * n[i];
      Normalize(along);
      var f = new double[dim];
      for (int i = 0; i < dim; ++i)
        f[i] = (1 - forceOrientation) * axis[i] + forceOrientation * along[i];
      Normalize(f);
      for (int i = 0; i < dim; ++i)
        f[i] *= factoredTensileCapacity;
      return f;
    }

    private static double Dot(double[] a, double[] b)
    {
      double sum = 0;
      for (int i = 0; i < a.Length; ++i)
        sum += a[i] * b[i];
      return sum;
    }

    private static void Normalize(double[] v)
    {
      double length = Math.Sqrt(Dot(v, v));
      if (length > 0)
        for (int i = 0; i < v.Length; ++i)
          v[i] /= length;
    }

    private static void Set(IMatrix m, int i, double value)
    {
      if (m.Rows > 1)
        m[i, 0] = value;
      else
        m[0, i] = value;
    }
  }

  public sealed class ReinforcementGeosyntheticCalculated : ReinforcementGeosynthetic
  {
    public ReinforcementGeosyntheticCalculated(bool foSDependent, bool distributed, bool faceAnchorage, double tensileCapacity, double tensileCapacityReductionFactor, double pulloutReductionFactor, double forceOrientation, double surfaceAreaFactor, double interfaceShearAngle, double interfaceAdhesion)
      : base(tensileCapacity, tensileCapacityReductionFactor, forceOrientation)
    {
    }
  }

  public sealed class ReinforcementGeosyntheticPulloutResistance : ReinforcementGeosynthetic
  {
    public ReinforcementGeosyntheticPulloutResistance(bool foSDependent, bool distributed, bool faceAnchorage, double tensileCapacity, double tensileCapacityReductionFactor, double bondPulloutResistance, double pulloutReductionFactor, double forceOrientation)
      : base(tensileCapacity, tensileCapacityReductionFactor, forceOrientation)
    {
    }
  }
}
