/*
 * Represents a section orientation as dip azimuth, dip and pitch. NearlyEquals compares each angle
 * by plain subtraction against GeometryConstants.Tolerance, so 0 and 360 count as different.
 */
namespace BranoTro.Evo.ConnectorRestLib.UiModel;

public record SectionRotation(double DipAzimuth, double Dip, double Pitch)
{
    public bool NearlyEquals(SectionRotation other)
    {
        return Math.Abs(DipAzimuth - other.DipAzimuth) < GeometryConstants.Tolerance &&
               Math.Abs(Dip - other.Dip) < GeometryConstants.Tolerance &&
               Math.Abs(Pitch - other.Pitch) < GeometryConstants.Tolerance;
    }
}
