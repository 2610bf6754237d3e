/*
 * Translates lists of geometry parts between the Catalog protobuf messages and Goose records, in
 * both directions. Reading a Catalog list, each part's geometry is either a composite (B-rep
 * container, 2D and 3D point index lists and polylines) or the key of another part. The B-rep
 * container goes through the one BrepContainerConverter built in the constructor on the same
 * BinaryBlobs, which is why only that direction is async. Writing a Catalog list, a null Geometry
 * or PartKey picks the composite branch. Polyline flags travel as the strings "Closed"/"Open" and
 * "Straight"/"Curved".
 */
using BranoTro.Evo.ConnectorRestLib;
using Catalog = BranoTro.EvoService.V1;
using Goose = BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;
// Ignore warnings about obsolete types.
#pragma warning disable CS0618

namespace BranoTro.Evo.Connector.Converters;

// Geometry Parts Converter - covers Objects, Geometry, etc in Goose format.

public class GeometryPartsConverter : AsyncConverter
{
  public GeometryPartsConverter(BinaryBlobs binaryBlobs) : base(binaryBlobs)
  {
    _brepContainerConverter = new BrepContainerConverter(binaryBlobs);
  }


  /// <summary>
  /// Builds one Goose part per Catalog part at the same index, so the result keeps the input's
  /// length and order; an empty list gives an empty array, not null.
  /// </summary>
  public async Task<Goose.GeometryPart[]?> Convert(BranoTro.EvoService.V1.GeometryPartList protoPartsList)
  {
    var gooseParts = new Goose.GeometryPart[protoPartsList.List.Count];

    for (var i = 0; i < protoPartsList.List.Count; i++)
    {
      var protoPart = protoPartsList.List[i];

      Goose.GeometryPart.GeometryClass geometry;

      // Only the GeomComposite case of the oneof builds composite geometry; any other case,
      // including none set, is treated as a reference to another part.
      if (protoPart.FeatureGeometry.FeatureGeometryLinkCase == Catalog.FeatureGeometry.FeatureGeometryLinkOneofCase.GeomComposite) 
      {
        var geomComposite = protoPart.FeatureGeometry.GeomComposite;

        Goose.Polyline2d[]? goosePolylines2d = null;

        // An unset message field reads as null, and the Goose array then stays null rather than
        // empty.
        if (geomComposite.Polylines2D != null)
        {
          goosePolylines2d = new Goose.Polyline2d[geomComposite.Polylines2D.List.Count];

          for (int pol=0;pol<geomComposite.Polylines2D.List.Count;++pol)
          {
            // Begin and Count are copied as indices and the two flags become strings; for example
            // Begin 10, Count 4, closed and straight gives (10, 4, "Closed", "Straight").
            goosePolylines2d[pol] = new Goose.Polyline2d(
              (long)geomComposite.Polylines2D.List[pol].Begin, 
              (long)geomComposite.Polylines2D.List[pol].Count, 
              geomComposite.Polylines2D.List[pol].IsClosed ? "Closed" : "Open", 
              geomComposite.Polylines2D.List[pol].IsStraightLinesOnly ? "Straight" : "Curved");
          }
        }
        
        Goose.Polyline3d[]? goosePolylines3d = null;

        if (geomComposite.Polylines3D != null)
        {
          goosePolylines3d = new Goose.Polyline3d[geomComposite.Polylines3D.List.Count];

          for (int pol = 0; pol < geomComposite.Polylines3D.List.Count; ++pol)
          {
            goosePolylines3d[pol] = new Goose.Polyline3d(
              (long)geomComposite.Polylines3D.List[pol].Begin,
              (long)geomComposite.Polylines3D.List[pol].Count, 
              geomComposite.Polylines3D.List[pol].IsClosed ? "Closed" : "Open");
          }
        }
        
        long[]? goosePoints2d = null;
        
        // When IsMissing reports the index list absent, goosePoints2d stays null; otherwise each
        // index is copied in order.
        if (!Utilities.IsMissing(geomComposite.Points2D))
        {
          goosePoints2d = new long[geomComposite.Points2D.List.Count];

          for (int pt = 0; pt < geomComposite.Points2D.List.Count; ++pt)
          {
            goosePoints2d[pt] = (long)geomComposite.Points2D.List[pt];
          }
        }
        
        long[]? goosePoints3d = null;
        
        if (!Utilities.IsMissing(geomComposite.Points3D))
        {
          goosePoints3d = new long[geomComposite.Points3D.List.Count];

          for (int pt = 0; pt < geomComposite.Points3D.List.Count; ++pt)
          {
            goosePoints3d[pt] = (long)geomComposite.Points3D.List[pt];
          }
        }


        // Arguments follow the constructor's order: part key (left null here), B-rep container, a
        // slot left null, then 2D points, 2D polylines, 3D points and 3D polylines.
        geometry = new Goose.GeometryPart.GeometryClass(
          null,
          await _brepContainerConverter.Convert(geomComposite.BRepContainer),
          null,
          goosePoints2d, 
          goosePolylines2d, 
          goosePoints3d,
          goosePolylines3d 
        );
      }
      else
      {
        // Only the first argument, the referenced part's key, is filled, and it is null when the
        // message carries no key.
        geometry = new Goose.GeometryPart.GeometryClass(
          protoPart.FeatureGeometry.HasUuidOfAnotherPart ? protoPart.FeatureGeometry.UuidOfAnotherPart : null,
          null,
          null,
          null,
          null,
          null,
          null
        );
      }
      
      // Has* checks turn unset optional fields into null instead of their protobuf defaults;
      // Feature.Kind is passed without a check, and Transform is copied into a new array only when
      // the message is present.
      gooseParts[i] = new Goose.GeometryPart(
        protoPart.HasKey ? protoPart.Key : null,
        protoPart.HasName ? protoPart.Name : null,
        protoPart.HasDataSource ? protoPart.DataSource.NullIfMissing() : null,
        new Goose.GeometryPart.FeatureClass(
          protoPart.Feature.HasName ? protoPart.Feature.Name : null,
          protoPart.Feature.Kind,
          protoPart.Feature.HasMaterialKey ? protoPart.Feature.MaterialKey.NullIfMissing() : null
        ),
        protoPart.Transform?.Array.ToArray(),
        BoundingBoxConverter.Convert(protoPart.BoundingBox),
        protoPart.HasLayer ? protoPart.Layer.NullIfMissing() : null,
        protoPart.HasColor ? protoPart.Color : null,
        geometry
      );
    }

    return gooseParts;
  }

  /// <summary>
  /// Builds the reverse list synchronously, one Catalog part per Goose part in the same order;
  /// absent Goose values are left unset on the message.
  /// </summary>
  public Catalog.GeometryPartList Convert(Goose.GeometryPart[] goosePartsList)
  {
    var protoPartsList = new Catalog.GeometryPartList();

    for (var i = 0; i < goosePartsList.Length; i++)
    {
      var protoPart = new Catalog.GeometryPart();
      
      var goosePart = goosePartsList[i];

      var protoFeatureGeometry = new Catalog.FeatureGeometry();

      // A part with no Geometry at all also lands here, so it gets a composite built from whatever
      // the B-rep converter returns for null.
      if (goosePart.Geometry?.PartKey == null)
      {
        protoFeatureGeometry.GeomComposite = new Catalog.GeometryComposite();
        protoFeatureGeometry.GeomComposite.BRepContainer = _brepContainerConverter.Convert(goosePart.Geometry?.BrepContainer);
        // The four lists are created even when the Goose side has none, so the composite message
        // always carries all four, possibly empty.
        protoFeatureGeometry.GeomComposite.Points2D = new Catalog.PointIndices();

        if (!Utilities.IsMissing(goosePart.Geometry?.Points2d))
        {
          foreach (var pt in goosePart.Geometry.Points2d)
          {
            protoFeatureGeometry.GeomComposite.Points2D.List.Add((ulong)pt);
          }
        }

        protoFeatureGeometry.GeomComposite.Points3D = new Catalog.PointIndices();
        if (!Utilities.IsMissing(goosePart.Geometry?.Points3d))
        {
          foreach (var pt in goosePart.Geometry.Points3d)
          {
            protoFeatureGeometry.GeomComposite.Points3D.List.Add((ulong)pt);
          }
        }


        protoFeatureGeometry.GeomComposite.Polylines2D = new Catalog.Polyline2DList();
        if (goosePart.Geometry?.Polylines2d != null)
        {
          foreach (var goosePolyline in goosePart.Geometry.Polylines2d)
          {
            var polyline = new Catalog.Polyline2D();
            // GetValueOrDefault maps a null Begin or Count to 0, so a polyline with no values
            // becomes Begin 0, Count 0.
            polyline.Begin = (ulong)goosePolyline.Begin.GetValueOrDefault();
            polyline.Count = (ulong)goosePolyline.Count.GetValueOrDefault();
            // Any string other than exactly "Closed" or "Straight", including null or another
            // casing, reads as false.
            polyline.IsClosed = goosePolyline.Closed == "Closed" ? true : false;
            polyline.IsStraightLinesOnly = goosePolyline.Shape == "Straight" ? true : false;
            protoFeatureGeometry.GeomComposite.Polylines2D.List.Add(polyline);
          }
        }

        protoFeatureGeometry.GeomComposite.Polylines3D = new Catalog.Polyline3DList();
        if (goosePart.Geometry?.Polylines3d != null)
        {
          foreach (var goosePolyline in goosePart.Geometry.Polylines3d)
          {
            var polyline = new Catalog.Polyline3D();
            // The null-conditional also tolerates a null entry in the array, which becomes Begin
            // 0, Count 0 and open.
            polyline.Begin = (ulong)(goosePolyline?.Begin ?? 0);
            polyline.Count = (ulong)(goosePolyline?.Count ?? 0);
            polyline.IsClosed = goosePolyline?.Closed == "Closed" ? true : false;
            protoFeatureGeometry.GeomComposite.Polylines3D.List.Add(polyline);
          }
        }
      }
      else
      {
        // Reached only when Geometry and its PartKey are both set, so this access cannot hit a
        // null Geometry.
        protoFeatureGeometry.UuidOfAnotherPart = goosePart.Geometry.PartKey;
      }

      if (!Utilities.IsMissing(goosePart.Key))
      {
        protoPart.Key = goosePart.Key;
      }

      if (!Utilities.IsMissing(goosePart.Name))
      {
        protoPart.Name = goosePart.Name;
      }

      // Feature is always created, so a Goose part without Feature still gets an empty feature
      // message.
      protoPart.Feature = new Catalog.GeometryPartFeature();

      if (!Utilities.IsMissing(goosePart.Feature?.Name))
      {
        protoPart.Feature.Name = goosePart.Feature?.Name;
      }

      if (!Utilities.IsMissing(goosePart.Feature?.Kind))
      {
        protoPart.Feature.Kind = goosePart.Feature?.Kind;
      }

      if (!Utilities.IsMissing(goosePart.Feature?.MaterialKey))
      {
        protoPart.Feature.MaterialKey = goosePart.Feature?.MaterialKey;
      }

      protoPart.FeatureGeometry = protoFeatureGeometry;

      protoPart.BoundingBox = BoundingBoxConverter.Convert(goosePart.BoundingBox);

      if (!Utilities.IsMissing(goosePart.DataSource))
      {
        protoPart.DataSource = goosePart.DataSource;
      }

      if (!Utilities.IsMissing(goosePart.Transform))
      {
        // The optional Transform message starts unset, so it is created before its repeated field
        // is filled.
        protoPart.Transform = new Catalog.Transform();
        protoPart.Transform.Array.AddRange(goosePart.Transform);
      }

      if (!Utilities.IsMissing(goosePart.Layer))
      {
        protoPart.Layer = goosePart.Layer;
      }

      // Color is nullable on the Goose side and only a present value is written.
      if (goosePart.Color != null)
      {
        protoPart.Color = goosePart.Color.Value;
      }

      protoPartsList.List.Add(protoPart);
    }

    return protoPartsList;
  }

  /// <summary>
  /// Shared by both directions; built once per converter on the same BinaryBlobs as the base class.
  /// </summary>
  private readonly BrepContainerConverter _brepContainerConverter;
}
