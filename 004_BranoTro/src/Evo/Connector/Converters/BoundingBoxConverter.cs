/*
 * Maps bounding boxes between the service's protobuf type and the Goose type, in both directions.
 */
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

namespace BranoTro.Evo.Connector.Converters
{
    public static class BoundingBoxConverter
    {
        public static BoundingBox Convert(BranoTro.EvoService.V1.BoundingBox protoBoundingBox)
        {
            // Arguments are given per axis as min then max, for X, then Y, then Z, so the
            // constructor's parameter order must be kept.
            return new BoundingBox(
                protoBoundingBox.MinX,
                protoBoundingBox.MaxX,
                protoBoundingBox.MinY,
                protoBoundingBox.MaxY,
                protoBoundingBox.MinZ,
                protoBoundingBox.MaxZ
            );
        }

        public static BranoTro.EvoService.V1.BoundingBox Convert(BoundingBox gooseBoundingBox)
        {
            // A null Goose box yields a protobuf box with every coordinate at its default value
            // instead of throwing.
            return new BranoTro.EvoService.V1.BoundingBox
            {
                MinX = gooseBoundingBox?.MinX ?? default,
                MaxX = gooseBoundingBox?.MaxX ?? default,
                MinY = gooseBoundingBox?.MinY ?? default,
                MaxY = gooseBoundingBox?.MaxY ?? default,
                MinZ = gooseBoundingBox?.MinZ ?? default,
                MaxZ = gooseBoundingBox?.MaxZ ?? default,
            };
        }
    }
}
