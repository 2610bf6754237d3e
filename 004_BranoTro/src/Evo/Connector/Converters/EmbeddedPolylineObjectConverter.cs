/*
 * Copies a Goose embedded polyline into the protobuf type, converting each reversible index
 * through ReversibleIndexConverter.
 */
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0;
using BranoTro.EvoService.V1;
using EmbeddedPolylineObject = BranoTro.EvoService.V1.EmbeddedPolylineObject;
using ReversibleIndex = BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0.ReversibleIndex;

namespace BranoTro.Evo.Connector.Converters
{
    public class EmbeddedPolylineObjectConverter
    {
        public static EmbeddedPolylineObject Convert(
            BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0.EmbeddedPolylineObject goosePolyline
        )
        {
            var protoPolyline = new EmbeddedPolylineObject();

            // Name and description are set only when non-null, because protobuf string properties
            // throw on null.
            if (goosePolyline.Name != null)
            {
                protoPolyline.Name = goosePolyline.Name;
            }
            if (goosePolyline.Description != null)
            {
                protoPolyline.Description = goosePolyline.Description;
            }

            // A null Parts list leaves the protobuf Parts unset, while an empty Goose list gives
            // an empty ReversibleIndexList.
            if (goosePolyline.Parts != null)
            {
                protoPolyline.Parts = new BranoTro.EvoService.V1.ReversibleIndexList();
                foreach (ReversibleIndex part in goosePolyline.Parts)
                {
                    // A null entry becomes a default ReversibleIndex instead of being dropped, so
                    // the list keeps its length and positions: parts [a, null, b] give three
                    // entries, with the middle one default.
                    if (part != null)
                    {
                        protoPolyline.Parts.List.Add(ReversibleIndexConverter.Convert(part));
                    }
                    else
                    {
                        protoPolyline.Parts.List.Add(new BranoTro.EvoService.V1.ReversibleIndex());
                    }
                }
            }

            return protoPolyline;
        }
    }
}
