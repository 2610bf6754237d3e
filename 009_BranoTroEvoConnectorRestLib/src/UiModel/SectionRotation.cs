namespace BranoTro.Evo.ConnectorRestLib.UiModel;

public record SectionRotation(double DipAzimuth, double Dip, double Pitch)
{
    public bool NearlyEquals(SectionRotation other)
    {
        // Same per-component 1e-12 rule as SectionOrigin, applied to each angle.
        return Math.Abs(DipAzimuth - other.DipAzimuth) < 1e-12 &&
               Math.Abs(Dip - other.Dip) < 1e-12 &&
               Math.Abs(Pitch - other.Pitch) < 1e-12;
    }
}
