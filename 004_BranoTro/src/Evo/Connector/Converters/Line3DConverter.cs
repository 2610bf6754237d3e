/*
 * Moves 3D line segments, each a start and end index, between Catalog Line3DIndices and a Goose
 * blob whose elements carry the JSON names start and end. Writing adds the segments through
 * BinaryBlobs and wraps the path as a Lines3dIndices over IndexArray2; reading fetches ulong pairs
 * and appends them to a new message list. A null input at either public overload gives null.
 */
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib;
using Catalog = BranoTro.EvoService.V1;
using Goose = BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

namespace BranoTro.Evo.Connector.Converters;

public class Line3D
{
  [JsonPropertyName("start")] public ulong Start { get; set; }
  [JsonPropertyName("end")] public ulong End { get; set; }
}

public class Lines3DConverter : AsyncConverter
{
  public Lines3DConverter(BinaryBlobs blobs) : base(blobs)
  {
  }

  public async Task<Goose.Lines3dIndices?> Convert(Catalog.Line3DIndices? protoLines3D)
  {
    return await Convert(protoLines3D?.List);
  }

  /// <summary>
  /// Returns null for a null, missing or empty list so no blob is created for absent lines.
  /// </summary>
  private async Task<Goose.Lines3dIndices?> Convert(IList<Catalog.Line3D>? protoLines3D)
  {
    if (Utilities.IsMissing(protoLines3D) || protoLines3D.Count == 0)
    {
      return null;
    }

    // Lazy projection consumed by BinaryBlobs.Add; only Start and End are carried.
    var lines3D = protoLines3D.Select(line => new Line3D
    {
      Start = line.Start,
      End = line.End
    });

    string blobPath = await BinaryBlobs.Add(lines3D);

    return new Goose.Lines3dIndices(
      new Goose.IndexArray2
      (
        blobPath,
        protoLines3D.Count,
        Goose.IndexArray2.WidthValue,
        Goose.IndexArray2.DataTypeValue )
    );
  }

  public async Task<Catalog.Line3DIndices?> Convert(Goose.Lines3dIndices? gooseLines3D)
  {
    // Any null along Indices to Data yields null through the string overload.
    return await Convert(gooseLines3D?.Indices?.Data);
  }

  private async Task<Catalog.Line3DIndices?> Convert(string fromGoose)
  {
    if (Utilities.IsMissing(fromGoose))
    {
      return null;
    }
    var toProto = new Catalog.Line3DIndices();
    var ok = await Convert(fromGoose, toProto.List);
    return ok ? toProto : null;
  }

  private async Task<bool> Convert(string fromGoose, IList<Catalog.Line3D> toProto)
  {
    if (Utilities.IsMissing(fromGoose))
    {
      return false;
    }
    // Each pair becomes one Line3D in blob order; (4, 9) gives Start 4, End 9.
    foreach (var indices in await BinaryBlobs.Get<ulong, ulong>(fromGoose))
    {
      toProto.Add(new Catalog.Line3D
      {
        Start = indices.Item1,
        End = indices.Item2,
      });
    }

    return true;
  }
}
