/*
 * Copies a Goose reversible index into the service's protobuf ReversibleIndex, setting Index and
 * IsReversed only when each nullable source value is present, so unset inputs keep the message
 * defaults.
 */
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0;

namespace BranoTro.Evo.Connector.Converters;

public class ReversibleIndexConverter
{
    public static EvoService.V1.ReversibleIndex Convert(ReversibleIndex gooseReversibleIndex)
    {
        var protoReversibleIndex = new EvoService.V1.ReversibleIndex();
        if (gooseReversibleIndex.Index.HasValue)
        {
            protoReversibleIndex.Index = gooseReversibleIndex.Index.Value;
        }
        if (gooseReversibleIndex.Reversed.HasValue)
        {
            protoReversibleIndex.IsReversed = gooseReversibleIndex.Reversed.Value;
        }
        return protoReversibleIndex;
    }
}
