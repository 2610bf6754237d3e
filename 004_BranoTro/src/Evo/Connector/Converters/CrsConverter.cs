/*
 * Converts coordinate reference systems between the protobuf oneof form and the Goose form, where
 * the EPSG code, the WKT text and an unspecified marker are separate fields.
 */
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

namespace BranoTro.Evo.Connector.Converters
{
    public static class CrsConverter
    {
        public static Crs Convert(BranoTro.EvoService.V1.Crs protoCrs)
        {
            // Each oneof case fills exactly one Goose field. Any other case, including none set,
            // throws ArgumentException naming the case.
            switch (protoCrs.CrsTypeCase)
            {
                case BranoTro.EvoService.V1.Crs.CrsTypeOneofCase.Unspecified:
                    return new Crs(null, null, "unspecified");
                case BranoTro.EvoService.V1.Crs.CrsTypeOneofCase.EpsgCode:
                    return new Crs(protoCrs.EpsgCode, null, null);
                case BranoTro.EvoService.V1.Crs.CrsTypeOneofCase.OgcWkt:
                    return new Crs(null, protoCrs.OgcWkt, null);
                default:
                    throw new ArgumentException(protoCrs.CrsTypeCase.ToString());
            }
        }

        public static BranoTro.EvoService.V1.Crs Convert(Crs gooseCrs)
        {
            var protoCrs = new BranoTro.EvoService.V1.Crs();

            // A null Goose CRS, or one with neither field set, becomes Unspecified. When both
            // fields are set, the EPSG code wins because it is checked first.
            if (gooseCrs?.EpsgCode is null && gooseCrs?.OgcWkt is null)
            {
                protoCrs.Unspecified = "unspecified";
            }
            else if (gooseCrs?.EpsgCode is not null)
            {
                protoCrs.EpsgCode = gooseCrs.EpsgCode.Value;
            }
            else if (gooseCrs?.OgcWkt is not null)
            {
                protoCrs.OgcWkt = gooseCrs.OgcWkt;
            }

            return protoCrs;
        }
    }
}
