/*
 * Combines an origin and a rotation. NearlyEquals returns false for null and otherwise needs both
 * parts to be nearly equal.
 */
namespace BranoTro.Evo.ConnectorRestLib.UiModel;

public record SectionTransformation(SectionOrigin Origin, SectionRotation Rotation)
{
    public bool NearlyEquals(SectionTransformation? other)
    {
        if (other is null) return false;

        return Origin.NearlyEquals(other.Origin) && Rotation.NearlyEquals(other.Rotation);
    }
}
