/*
 * Maps a Goose rotation onto the protobuf Rotation message one angle at a time; dip azimuth, dip
 * and pitch are each copied only when present, so a missing angle keeps the message default.
 */
using BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0;

namespace BranoTro.Evo.Connector.Converters;

public class RotationConverter
{
    public static EvoService.V1.Rotation Convert(Rotation gooseRotation)
    {
        var protoRotation = new EvoService.V1.Rotation();
        if (gooseRotation.DipAzimuth.HasValue)
        {
            protoRotation.DipAzimuth = gooseRotation.DipAzimuth.Value;
        }

        if (gooseRotation.Dip.HasValue)
        {
            protoRotation.Dip = gooseRotation.Dip.Value;
        }

        if (gooseRotation.Pitch.HasValue)
        {
            protoRotation.Pitch = gooseRotation.Pitch.Value;
        }

        return protoRotation;
    }
}
