/*
 * Moves 2D line segments between Catalog Line2DIndices and a Goose blob. Each segment is a start
 * index, an end index and a double taken from SignedDistToArcFromLineCenter, stored in the blob
 * under the JSON names start, end and arcCenter. Only the two public overloads are reachable from
 * outside; the private ones unwrap the list or blob reference and do the work.
 */
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib;
using Catalog = BranoTro.EvoService.V1;
using Goose = BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

namespace BranoTro.Evo.Connector.Converters;

public class Line2D
{
  [JsonPropertyName("start")] public ulong Start { get; set; }
  [JsonPropertyName("end")] public ulong End { get; set; }
  [JsonPropertyName("arcCenter")] public double ArcCenter { get; set; }
}

public class Lines2DConverter : AsyncConverter
{
  public Lines2DConverter(BinaryBlobs blobs) : base(blobs)
  {
  }
  
  /// <summary>
  /// Null message, null list or empty list all give null, so no empty blob is ever written.
  /// </summary>
  public async Task<Goose.Lines2dIndices?> Convert(Catalog.Line2DIndices? protoLines2D)
  {
    return await Convert(protoLines2D?.List);
  }

  private async Task<Goose.Lines2dIndices?> Convert(IList<Catalog.Line2D>? protoLines2D)
  {
    if (Utilities.IsMissing(protoLines2D) || protoLines2D.Count == 0)
    {
      return null;
    }

    // Lazy projection; the arc value is copied unchanged, so 0.0 stays 0.0 and a negative distance
    // keeps its sign.
    var lines2D = protoLines2D.Select(line2D => new Line2D
    {
      Start = line2D.Start, 
      End = line2D.End, 
      ArcCenter = line2D.SignedDistToArcFromLineCenter
    });

    string blobPath = await BinaryBlobs.Add(lines2D);
    
    // The count written is the number of source segments; width and data type are constants of
    // IndicesClass.
    return new Goose.Lines2dIndices(
      new Goose.Lines2dIndices.IndicesClass
      (
        blobPath, 
        protoLines2D.Count, 
        Goose.Lines2dIndices.IndicesClass.WidthValue, 
        Goose.Lines2dIndices.IndicesClass.DataTypeValue )
    );
  }

  /// <summary>
  /// A null Goose object, a null Indices or a null Data all give a null result.
  /// </summary>
  public async Task<Catalog.Line2DIndices?> Convert(Goose.Lines2dIndices? gooseLines2D)
  {
    return await Convert(gooseLines2D?.Indices?.Data);
  }
  
  private async Task<Catalog.Line2DIndices?> Convert(string fromGoose)
  {
    if (Utilities.IsMissing(fromGoose))
    {
      return null;
    }
    var toProto = new Catalog.Line2DIndices();
    var ok = await Convert(fromGoose, toProto.List);
    return ok ? toProto : null;
  }
  
  private async Task<bool> Convert(string fromGoose, IList<Catalog.Line2D> toProto)
  {
    if (Utilities.IsMissing(fromGoose))
    {
      return false;
    }
    foreach (var indices in await BinaryBlobs.Get<ulong, ulong, double>(fromGoose))
    {    
      toProto.Add(new Catalog.Line2D
      {
        Start = indices.Item1,
        End = indices.Item2,
        SignedDistToArcFromLineCenter = indices.Item3
      });
    }

    return true;
  }
}
