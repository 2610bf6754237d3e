/*
 * Moves triplets of unsigned 64-bit indices between Catalog Indices3 lists and a Goose blob.
 * Writing, each triplet becomes an Index3D with JSON columns n0, n1 and n2, the blob is added
 * through BinaryBlobs and its path is wrapped as a Lines3dIndices; reading, the blob is fetched as
 * ulong triplets and appended to a list.
 */
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib;
using Catalog = BranoTro.EvoService.V1;
using Goose = BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

namespace BranoTro.Evo.Connector.Converters;

public class Index3D
{
  [JsonPropertyName("n0")] public ulong N0 { get; set; }
  [JsonPropertyName("n1")] public ulong N1 { get; set; }
  [JsonPropertyName("n2")] public ulong N2 { get; set; }
}

public class Index3DConverter : AsyncConverter
{
  public Index3DConverter(BinaryBlobs blobs) : base(blobs)
  {
  }
  
  public async Task<Goose.Lines3dIndices?> Convert(IList<Catalog.Indices3>? protoIndex3D)
  {
    if (Utilities.IsMissing(protoIndex3D))
    {
      return null;
    }

    // Select is lazy, so the projection runs only when BinaryBlobs.Add enumerates it.
    var indices3D = protoIndex3D.Select(e => new Index3D
    {
      N0 = e.N0, 
      N1 = e.N1, 
      N2 = e.N2
    });
    
    string blobPath = await BinaryBlobs.Add(indices3D);
    
    // The element count is the input count; width and data type come from IndexArray2's constants.
    return new Goose.Lines3dIndices(
      new Goose.IndexArray2
      (
        blobPath, 
        protoIndex3D.Count, 
        Goose.IndexArray2.WidthValue, 
        Goose.IndexArray2.DataTypeValue )
    );

  }
  
  /// <summary>
  /// The bool result is dropped, so a missing reference gives an empty list rather than null.
  /// </summary>
  public async Task<List<Catalog.Indices3>> Convert(string fromGoose)
  {
    var indices3d = new List<Catalog.Indices3>();
    await Convert(fromGoose, indices3d);
    return indices3d;
  }

  public async Task<bool> Convert(string fromGoose, IList<Catalog.Indices3> toProto)
  {
    if (Utilities.IsMissing(fromGoose))
    {
      return false;
    }
    foreach (var indices in await BinaryBlobs.Get<ulong, ulong, ulong>(fromGoose))
    {    
      toProto.Add(new Catalog.Indices3
      {
        N0 = indices.Item1,
        N1 = indices.Item2,
        N2 = indices.Item3
      });
    }

    return true;
  }
}
