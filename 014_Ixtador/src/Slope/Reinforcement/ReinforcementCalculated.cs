/*
 * Builds geosynthetic reinforcement as an interop line-force object and forwards force
 * calculations to it. The caller passes one of two property structs to Geosynthetic.SetProperties.
 * ReinfImpl checks that the required nullable fields are set and within range, turns
 * IntegrationOption into a bool, and creates the matching interop type by name, passing the values
 * as positional constructor arguments. The interop object is held in impl, which starts as null,
 * so SetProperties must run before either Calculate method.
 */
using System;

namespace Ixtador.Slope.Reinforcement
{
  /// <summary>
  /// The fields are nullable so that an unset value can be told apart from zero. Validation rejects
  /// the struct unless every field has a value.
  /// </summary>
  public struct GeosyntheticCalculatedProperties
  {
    public bool? foSDependent;
    public IntegrationOption? integrationOption;
    public bool? faceAnchorage;
    public double? tensileCapacity;
    public double? tensileCapacityReductionFactor;
    public double? pulloutReductionFactor;
    public double? forceOrientation;
    public double? surfaceAreaFactor;
    public double? interfaceShearAngle;
    public double? interfaceAdhesion;
  }

  /// <summary>
  /// Holds the same seven common fields as the calculated variant, with bondPulloutResistance in
  /// place of the three interface fields.
  /// </summary>
  public struct GeosyntheticPulloutResistanceProperties
  {
    public bool? foSDependent;
    public IntegrationOption? integrationOption;
    public bool? faceAnchorage;
    public double? tensileCapacity;
    public double? tensileCapacityReductionFactor;
    public double? pulloutReductionFactor;
    public double? forceOrientation;
    public double? bondPulloutResistance;
  }

  public class Geosynthetic : ReinfImpl
  { 
    /// <summary>
    /// Each call replaces any earlier impl. Invalid properties throw, and the previous impl is then
    /// kept.
    /// </summary>
    public void SetProperties(GeosyntheticPulloutResistanceProperties pulloutProps)
    {
      impl = CreateGeosynthetic(pulloutProps);
    }

    public void SetProperties(GeosyntheticCalculatedProperties calcProps)
    {
      impl = CreateGeosyntheticCalculated(calcProps);
    }
  }

  public class ReinfImpl : ILineForce
  { 
    internal Impl.ILineForce impl = null!;

    /// <summary>
    /// All seven values must be present. Both reduction factors must be strictly above 0, and
    /// forceOrientation must lie in [0, 1] inclusive. For example, forceOrientation 1.2 or a
    /// pulloutReductionFactor of 0 fails. tensileCapacity only needs a value.
    /// </summary>
    private static bool ValidGeosyntheticCommonProperties(bool? foSDependent, IntegrationOption? integrationOption, bool? faceAnchorage, double? tensileCapacity, double? tensileCapacityReductionFactor, double? pulloutReductionFactor, double? forceOrientation)
    {
      return
          foSDependent.HasValue
          && integrationOption.HasValue
          && faceAnchorage.HasValue
          && tensileCapacity.HasValue
          && tensileCapacityReductionFactor.HasValue && tensileCapacityReductionFactor > 0
          && pulloutReductionFactor.HasValue && pulloutReductionFactor > 0
          && forceOrientation.HasValue && forceOrientation >= 0 && forceOrientation <= 1;
    }

    protected static Impl.ILineForce CreateGeosyntheticCalculated(GeosyntheticCalculatedProperties calcProps)
    {
      // Besides the common checks, surfaceAreaFactor and interfaceAdhesion need a value, and
      // interfaceShearAngle must be strictly positive. An angle of 0 therefore throws.
      if (ValidGeosyntheticCommonProperties(calcProps.foSDependent, calcProps.integrationOption, calcProps.faceAnchorage, calcProps.tensileCapacity, calcProps.tensileCapacityReductionFactor, calcProps.pulloutReductionFactor, calcProps.forceOrientation)
        && (calcProps.surfaceAreaFactor.HasValue && calcProps.interfaceShearAngle.HasValue && calcProps.interfaceShearAngle > 0 && calcProps.interfaceAdhesion.HasValue)
        )
      {
        // Point maps to false and Average maps to true.
        bool distributed = calcProps.integrationOption == IntegrationOption.Average;
       
        return Factory.CreateObject<Impl.ILineForce>(Factory.GetType("ReinforcementGeosyntheticCalculated")!, new object?[] { calcProps.foSDependent, distributed, calcProps.faceAnchorage, calcProps.tensileCapacity, calcProps.tensileCapacityReductionFactor, calcProps.pulloutReductionFactor, calcProps.forceOrientation, calcProps.surfaceAreaFactor, calcProps.interfaceShearAngle, calcProps.interfaceAdhesion })!;
      }

      throw new Exception("Invalid parameters for creating Geosynthetic Calculated Reinforcement");
    }

    protected static Impl.ILineForce CreateGeosynthetic(GeosyntheticPulloutResistanceProperties pulloutProps)
    {

      if (ValidGeosyntheticCommonProperties(pulloutProps.foSDependent, pulloutProps.integrationOption, pulloutProps.faceAnchorage, pulloutProps.tensileCapacity, pulloutProps.tensileCapacityReductionFactor, pulloutProps.pulloutReductionFactor, pulloutProps.forceOrientation)
        && (pulloutProps.bondPulloutResistance.HasValue)
        )
      {
        var distributed = pulloutProps.integrationOption == IntegrationOption.Average;
        // Here bondPulloutResistance sits between tensileCapacityReductionFactor and
        // pulloutReductionFactor, not in struct field order. The positional order is what the
        // interop constructor receives.
        return Factory.CreateObject<Impl.ILineForce>(Factory.GetType("ReinforcementGeosyntheticPulloutResistance")!, new object?[] { pulloutProps.foSDependent, distributed, pulloutProps.faceAnchorage, pulloutProps.tensileCapacity, pulloutProps.tensileCapacityReductionFactor, pulloutProps.bondPulloutResistance, pulloutProps.pulloutReductionFactor, pulloutProps.forceOrientation })!;
      }

      throw new Exception("Invalid parameters for creating Geosynthetic Pullout Reinforcement");
    }

    private ReinfImpl(Impl.ILineForce other)
    {
      impl = other;
    }

    /// <summary>
    /// Leaves impl null until a derived SetProperties assigns it.
    /// </summary>
    public ReinfImpl()
    {
    }

    /// <summary>
    /// Hands each Matrix's interop object to impl. The double arguments pass through unchanged.
    /// </summary>
    public void CalculateForce(Matrix force, Matrix ptIntersectBeginEnd, double mobilizedShearDirection, double columnBaseInclination, Matrix columnBaseNormalVector)
    {
      impl.CalculateForce(force.impl, ptIntersectBeginEnd.impl, mobilizedShearDirection, columnBaseInclination, columnBaseNormalVector.impl);
    }

    public void CalculateShearForce(Matrix shearForce, Matrix ptIntersectBeginEnd, double mobilizedShearDirection, double columnBaseInclination, Matrix columnBaseNormalVector)
    {
      impl.CalculateShearForce(shearForce.impl, ptIntersectBeginEnd.impl, mobilizedShearDirection, columnBaseInclination, columnBaseNormalVector.impl);
    }
  }
}
