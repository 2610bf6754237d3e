/*
 * Reads a Goose blob of unsigned 64-bit values into Catalog Indices1 entries; Index1D gives one
 * element's JSON shape as n0. The list overload appends and reports whether a reference was given;
 * the other wraps it in a new IndexArray.
 */
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib;
using Catalog = BranoTro.EvoService.V1;
using Goose = BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

namespace BranoTro.Evo.Connector.Converters;

public class Index1D
{
  [JsonPropertyName("n0")] public ulong N0 { get; set; }
}

public class Index1DConverter : AsyncConverter
{
  public Index1DConverter(BinaryBlobs blobs) : base(blobs)
  {
  }
  
  public async Task<bool> Convert(string fromGoose, IList<Catalog.Indices1> toProto)
  {
    if (Utilities.IsMissing(fromGoose))
    {
      return false;
    }
    // Appends without clearing; a blob [3, 7] adds entries with N0 3 and N0 7.
    foreach (var el in await BinaryBlobs.Get<ulong>(fromGoose))
    {
      toProto.Add(new Catalog.Indices1
      {
        N0 = el
      });
    }

    return true;
  } 
  
  public async Task<Catalog.IndexArray?> Convert(string fromGoose)
  {
    if (Utilities.IsMissing(fromGoose))
    {
      return null;
    }
    var toProto = new Catalog.IndexArray();
    var ok = await Convert(fromGoose, toProto.Array);
    return ok ? toProto : null;
  }  
}
