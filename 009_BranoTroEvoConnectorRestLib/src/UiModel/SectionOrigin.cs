/*
 * Represents a 3D section origin. NearlyEquals treats two origins as equal when each coordinate
 * differs by strictly less than GeometryConstants.Tolerance.
 */
namespace BranoTro.Evo.ConnectorRestLib.UiModel;

public record SectionOrigin(double X, double Y, double Z)
{
    public bool NearlyEquals(SectionOrigin other)
    {
        return Math.Abs(X - other.X) < GeometryConstants.Tolerance &&
               Math.Abs(Y - other.Y) < GeometryConstants.Tolerance &&
               Math.Abs(Z - other.Z) < GeometryConstants.Tolerance;
    }
}
