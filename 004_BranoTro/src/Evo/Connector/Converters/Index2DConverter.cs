/*
 * Reads a Goose blob of unsigned 64-bit (offset, count) pairs into a Catalog IndicesRangeList;
 * Index2D names the two JSON columns n0 and n1. The single-argument overload returns null for a
 * missing reference instead of an empty list.
 */
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib;
using Catalog = BranoTro.EvoService.V1;
using Goose = BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

namespace BranoTro.Evo.Connector.Converters;

public class Index2D
{
  [JsonPropertyName("n0")] public ulong N0 { get; set; }
  [JsonPropertyName("n1")] public ulong N1 { get; set; }
}

public class Index2DConverter : AsyncConverter
{
  public Index2DConverter(BinaryBlobs blobs) : base(blobs)
  {
  }
  
  public async Task<bool> Convert(string fromGoose, Catalog.IndicesRangeList toProto)
  {
    if (Utilities.IsMissing(fromGoose))
    {
      return false;
    }
    // Each pair becomes one range in blob order; (0, 3), (3, 2) gives two ranges with Offset 0,
    // Count 3 and Offset 3, Count 2.
    foreach (var (offset, count) in await BinaryBlobs.Get<ulong, ulong>(fromGoose))
    {    
      var range = new Catalog.IndicesRange();
      range.Offset = offset;
      range.Count = count;
      toProto.List.Add(range);
    }

    return true;
  }

  public async Task<Catalog.IndicesRangeList?> Convert(string fromGoose)
  {
    if (Utilities.IsMissing(fromGoose))
    {
      return null;
    }
      var toProto = new Catalog.IndicesRangeList();
    var ok = await Convert(fromGoose, toProto);
    return ok ? toProto : null;
  }
}
