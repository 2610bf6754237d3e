using System;
using System.Collections.Generic;
using Xunit;
using static AddIns.Tests.HostRun;

namespace Reinforcement.Tests
{
  /// <summary>
  /// Each product runs through the stand-in solver host: the host sets the labelled inputs, calls
  /// Initialize (which hands the calculated properties to the bridge) and then CalculateForce, whose
  /// axial force is the factored capacity (capacity / overall reduction factor) that Initialize
  /// handed on, in the document's units.
  /// </summary>
  public class ReinforcementTests
  {
    private const double KiloNewtonPerPoundForce = 0.0044482216152605;
    private const double KiloNewtonPerMetrePerPoundPerFoot = KiloNewtonPerPoundForce / 0.3048;
    // Intersection, begin and end: the reinforcement runs along x; the base normal leans 0.6 toward x.
    private static readonly string[] Axial = ["5,2,0;0,2,0;10,2,0", "0", "0", "0.6,0.8,0"];

    private static Dictionary<string, string> Run(string assembly, string className, string units, params string[] args) =>
      RunClass(assembly, className, ["--doc", "Units=" + units, .. args]);

    private static double[] Force(Dictionary<string, string> result) => Numbers(result["force"]);

    /// <summary>
    /// Runs the product in Metric with CalculateForce and checks what Initialize computed, then
    /// checks the displays in Imperial.
    /// </summary>
    private static void Check(string assembly, string className, string[] inputs, double factoredMetric, string overallRF, string shearAngle,
      string metricDisplay, string imperialDisplay, string factoredImperial, string displayName = "TensileCapacityDisplay")
    {
      var metric = Run(assembly, className, "Metric", [.. inputs, "CalculateForce", .. Axial]);
      double[] force = Force(metric);
      Assert.Equal(factoredMetric, force[0], 3);
      Assert.Equal(0.0, force[1], 9);
      Assert.Equal(overallRF, metric["OverallRFDisplay"]);
      Assert.Equal(shearAngle, metric["InterfaceShearAngleDisplay"]);
      Assert.Equal(metricDisplay, metric[displayName]);

      var imperial = Run(assembly, className, "Imperial", inputs);
      Assert.Equal(imperialDisplay, imperial[displayName]);
      Assert.Equal(factoredImperial, imperial["FactoredTensileCapacityDisplay"]);
    }

    [Fact]
    public void RenvaLiaMiragrids()
    {
      Check("RenvaLia", "Miragrids", ["MiragridModel=Miragrid10XT", "SoilGroup=SandGravel", "DesignLifeDisplay=year75", "InternalFrictionAngle=30"],
        138.6421 / 1.7424, "1.7424", "24.79", "138.64 kN/m", "9500.00 lb/ft", "5452.25 lb/ft");
    }

    [Fact]
    public void IxtadorGeogrid()
    {
      Check("Ixtador.Geogrids", "Geogrid", ["GGIModel=GG100I", "DesignLifeDisplay=Year60", "InternalFrictionAngle=34"],
        100 / (1.41 * 1.03 * 1.05), "1.5249", "28.35", "100.00 kN/m", "6852.18 lb/ft", "4493.48 lb/ft");
    }

    [Fact]
    public void LanvizoREGrid()
    {
      Check("Lanvizo", "REGrid", ["GridModel=RE560", "ParticleSize=PS75mm", "SoilTemp=C20", "InternalFrictionAngle=32"],
        88.7 / (2.1037 * 1.15), "2.4193", "26.56", "88.70 kN/m", "6077.88 lb/ft", "2512.29 lb/ft");
    }

    [Fact]
    public void NorrovanTerramesh()
    {
      Check("Norrovan", "Terramesh", ["TerrameshModel=GreenTerrameshLight", "ParticleSize=CoarseGravels", "SoilType=Sand", "InternalFrictionAngle=30"],
        35 / (1.05 * 1.15 * 1.04), "1.2558", "20.57", "0 kPa", "0 psf", "1909.75 lb/ft", "InterfaceAdhesionDisplay");
    }

    [Fact]
    public void WeltavexFortracMDT()
    {
      Check("Weltavex", "FortracMDT", ["FortracMDTModel=Fortrac80MDT", "SoilGroup=SandyGravel", "DesignLife=Year60", "InternalFrictionAngle=35"],
        80 / (1.39 * 1.18 * 1.03), "1.6894", "32.22", "80.00 kN/m", "5481.74 lb/ft", "3244.77 lb/ft");
    }

    [Fact]
    public void CalculateForceTurnsTowardTheBaseAndShearForceKeepsItsPartInTheBase()
    {
      string[] inputs = ["GGIModel=GG100I", "DesignLifeDisplay=Year60", "InternalFrictionAngle=34"];
      double factored = 100 / (1.41 * 1.03 * 1.05) / KiloNewtonPerMetrePerPoundPerFoot;

      // Concentrated, parallel to the base: the axis (1,0,0) less its normal part, (0.64,-0.48,0), in lbf/ft.
      var parallel = Run("Ixtador.Geogrids", "Geogrid", "Imperial", [.. inputs, "ForceDistribution=Concentrated", "ForceOrientation=1", "CalculateForce", .. Axial]);
      Assert.Equal(new[] { 0.8 * factored, -0.6 * factored, 0 }, Force(parallel), new Tolerance(1e-6));

      // Distributed forces act along the axis; the shear force is the part in the base.
      var shear = Run("Ixtador.Geogrids", "Geogrid", "Imperial", [.. inputs, "CalculateShearForce", .. Axial]);
      Assert.Equal(new[] { 0.64 * factored, -0.48 * factored, 0 }, Force(shear), new Tolerance(1e-6));
    }

    [Fact]
    public void ZeroFrictionAngleIsRefused()
    {
      var e = Assert.Throws<Exception>(() => Run("Weltavex", "FortracT", "Metric", ["InternalFrictionAngle=0"]));
      Assert.Contains("Invalid parameters", e.Message);
    }

    private sealed class Tolerance(double epsilon) : IEqualityComparer<double>
    {
      public bool Equals(double x, double y) => Math.Abs(x - y) <= epsilon * Math.Max(1, Math.Abs(y));
      public int GetHashCode(double obj) => 0;
    }
  }
}
