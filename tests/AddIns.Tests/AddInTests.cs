using System;
using Xunit;
using static AddIns.Tests.HostRun;

namespace AddIns.Tests
{
  public class FunctionAddInTests
  {
    [Fact]
    public void GroundSurfaceLessDepthGivesTheWaterTotalHead()
    {
      var output = Run("WaterTotalHeadFnGroundSurface", "depthToPhreaticSurface=2.5", "-p", "eYGroundSurface=10", "Calculate", "0");
      Assert.Equal(7.5, double.Parse(output["result"]));
    }

    [Fact]
    public void GroundSurfaceMissingAtThePointIsRefused()
    {
      Assert.Throws<InvalidOperationException>(() => Run("WaterTotalHeadFnGroundSurface", "depthToPhreaticSurface=2.5", "Calculate", "0"));
    }

    [Fact]
    public void LinearPseudoStaticRampsWithTimeInDays()
    {
      // Two days (172800 s) lies halfway between day 1 and day 3.
      var output = Run("LinearPseudoStatic", "coefficient=0.2", "StartTime=1", "EndTime=3", "graphUnitWeight=20", "-p", "eUnitWeight=18", "Calculate", "172800");
      Assert.Equal(0.2 * 18 * 0.5, double.Parse(output["result"]), 12);

      // Day 5 lies past the end time, so the load holds at its full value.
      output = Run("LinearPseudoStatic", "coefficient=0.2", "StartTime=1", "EndTime=3", "graphUnitWeight=20", "-p", "eUnitWeight=18", "Calculate", "432000");
      Assert.Equal(0.2 * 18, double.Parse(output["result"]), 12);
    }

    [Fact]
    public void LinearPseudoStaticFallsBackToTheGraphUnitWeight()
    {
      var output = Run("LinearPseudoStatic", "coefficient=0.2", "StartTime=1", "EndTime=3", "graphUnitWeight=20", "Calculate", "259200");
      Assert.Equal(0.2 * 20 * 1.0, double.Parse(output["result"]), 12);
    }

    [Fact]
    public void PlaneThroughThreePointsGivesTheHeadAtTheX()
    {
      // The plane y = 10 + x + 2z.
      var output = Run("WaterTotalHeadFromPointsOnPlane", "coordinatesFirstPoint=0 10 0", "coordinatesSecondPoint=1 11 0", "coordinatesThirdPoint=0 12 1",
        "-p", "eXCoord=2", "-p", "eZCoord=3", "Calculate", "0");
      Assert.Equal(18, double.Parse(output["result"]), 12);
    }
  }

  public class ColumnForceAddInTests
  {
    [Fact]
    public void SeismicColumnForceSplitsKhAlongTheTrend()
    {
      var output = Run("SeismicColumnForce", "kh=0.1", "kv=0.05", "trend=30", "CalculateLocalizedForce", "100", "0");
      double[] force = Numbers(output["force"]);
      Assert.Equal(0.1 * 100 * 0.5, force[0], 12);
      Assert.Equal(-0.05 * 100, force[1], 12);
      Assert.Equal(-0.1 * 100 * Math.Sqrt(3) / 2, force[2], 12);
    }

    [Theory]
    [InlineData("kh=-0.1")]
    [InlineData("trend=360")]
    public void SeismicColumnForceRefusesOutOfRangeInputs(string label)
    {
      Assert.Throws<ArgumentOutOfRangeException>(() => Run("SeismicColumnForce", label, "CalculateLocalizedForce", "100", "0"));
    }

    [Fact]
    public void SpectralPseudoStaticGivesTheForceAndItsPointOfAction()
    {
      // A slice from y = 2 to 6 above bedrock at 0, under the total height 10, a = b = 2, weight 80:
      // unit weight 20, F = kh0 γ (4 + a/(1+b)/ht^b (6³ - 2³)), M = kh0 γ/2 (6² - 2² + 2a/(2+b)/ht^b (6⁴ - 2⁴)).
      var output = Run("SpectralPseudoStatic", "VerticalSeismicCoefficient=0.05", "BedrockElevation=0", "HorizontalCoefficientAtBedrock=0.2", "HeightAboveBedrock=10",
        "-p", "eSliceMidHeight=4", "-p", "eYCoord=2", "CalculateLocalizedForce", "80", "0.5");
      double f = 0.2 * 20 * (4 + 2.0 / 3 / 100 * 208), m = 0.1 * 20 * (32 + 1.0 / 100 * 1280);
      double[] force = Numbers(output["force"]);
      Assert.Equal(-f * Math.Sin(0.5), force[0], 9);
      Assert.Equal(-0.05 * 80, force[1], 9);
      Assert.Equal(-f * Math.Cos(0.5), force[2], 9);
      Assert.Equal(m / f, Numbers(output["location"])[1], 9);
    }

    [Fact]
    public void SpectralPseudoStaticRefusesANonPositiveHeight()
    {
      Assert.Throws<Exception>(() => Run("SpectralPseudoStatic", "HeightAboveBedrock=0"));
    }
  }
}
