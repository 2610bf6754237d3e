// Stand-in for the native half of the bridge Ixtador.MngSrv.Interop (the solver's unit system,
// which can't be had here): converts between the Metric (m, kN, kPa, kg, °C) and Imperial
// (ft, lbf, psf, lb, °F) unit sets.
using System;
using Ixtador.Impl;
using Kind = math.units.Kind.Type;

namespace ixtador.mngsrv.impl
{
  public sealed class UnitConversion : IUnits
  {
    public double ConvertBetweenUnitSets(string unitKind, double value, string unitSystemFrom, string unitSystemTo)
    {
      Kind kind = Module1.ParseUnitKind(unitKind);
      double metric = IsImperial(unitSystemFrom) ? ToMetric(kind, value) : value;
      return IsImperial(unitSystemTo) ? FromMetric(kind, metric) : metric;
    }

    private static bool IsImperial(string unitSystem) => unitSystem switch
    {
      "Imperial" => true,
      "Metric" => false,
      _ => throw new ArgumentException("Invalid unit set: " + unitSystem)
    };

    private static double ToMetric(Kind kind, double value) =>
      kind == Kind.Temperature ? (value - 32.0) * 5.0 / 9.0 : value * MetricPerImperial(kind);

    private static double FromMetric(Kind kind, double value) =>
      kind == Kind.Temperature ? value * 9.0 / 5.0 + 32.0 : value / MetricPerImperial(kind);

    private static double MetricPerImperial(Kind kind) => kind switch
    {
      Kind.Length => 0.3048,                              // m per ft
      Kind.Force => 0.0044482216152605,                   // kN per lbf
      Kind.Mass => 0.45359237,                            // kg per lb
      Kind.Volume => 0.028316846592,                      // m³ per ft³
      Kind.Energy => 0.0013558179483314,                  // kJ per ft·lbf
      Kind.Pressure => 0.0044482216152605 / 0.09290304,   // kPa per psf
      Kind.Density => 0.45359237 / 0.028316846592,        // kg/m³ per lb/ft³
      Kind.ForcePerLength => 0.0044482216152605 / 0.3048, // kN/m per lbf/ft
      Kind.ConcentrationMoleBased => 1 / 0.028316846592,  // mol/m³ per mol/ft³
      _ => throw new ArgumentException("Unknown unit kind.", nameof(kind))
    };
  }
}
