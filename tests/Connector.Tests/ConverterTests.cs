extern alias Connector;

using BranoTro.Evo.ConnectorRestLib;
using Xunit;
using Converters = Connector::BranoTro.Evo.Connector.Converters;
using Proto = Connector::BranoTro.EvoService.V1;
using Validators = Connector::BranoTro.Evo.Connector.Validators;

namespace Connector.Tests;

/// <summary>Converters and validators that need no server, on the connector's own types.</summary>
public class ConverterTests
{
    static Proto.DesignGeometry PlanarGeometry()
    {
        var geometry = new Proto.DesignGeometry
        {
            BaseSpatialDataProperties = new()
            {
                BaseObjectProperties = new() { Name = "Pit", Uuid = "5c3d6f1e-35a4-4a38-9d4b-6f0f5b8d2a11", Description = "open pit" },
                BoundingBox = new() { MinX = 0, MaxX = 10, MinY = 0, MaxY = 5, MinZ = 0, MaxZ = 0 },
                CoordinateReferenceSystem = new() { EpsgCode = 32633 },
            },
            Kind = "Planar2D",
            DistanceUnit = "m",
            Materials = new(),
            Parts = new(),
            Vertices2D = new(),
            Lines2DIndices = new(),
        };
        geometry.Materials.List.Add(new Proto.Material { Key = "rock", Name = "Rock", Color = 0x808080, DataSource = "survey" });
        foreach (var (x, y) in new[] { (0.0, 0.0), (10.0, 0.0), (10.0, 5.0), (0.0, 5.0) })
            geometry.Vertices2D.List.Add(new Proto.Coord2D { X = x, Y = y });
        for (ulong i = 0; i < 4; i++)
            geometry.Lines2DIndices.List.Add(new Proto.Line2D { Start = i, End = (i + 1) % 4, SignedDistToArcFromLineCenter = i == 2 ? 1.5 : 0 });

        var composite = new Proto.GeometryComposite
        {
            Points2D = new(),
            Points3D = new(),
            Polylines2D = new(),
            Polylines3D = new(),
        };
        composite.Points2D.List.Add(1);
        composite.Polylines2D.List.Add(new Proto.Polyline2D { Begin = 0, Count = 4, IsClosed = true, IsStraightLinesOnly = false });
        geometry.Parts.List.Add(new Proto.GeometryPart
        {
            Key = "outline",
            Name = "Outline",
            Feature = new() { Name = "Soil", Kind = "Volume", MaterialKey = "rock" },
            BoundingBox = new() { MinX = 0, MaxX = 10, MinY = 0, MaxY = 5 },
            FeatureGeometry = new() { GeomComposite = composite },
            Layer = "L1",
            Color = 255,
        });
        geometry.Parts.List.Add(new Proto.GeometryPart
        {
            Key = "copy",
            Name = "Copy",
            Feature = new() { Kind = "Volume" },
            BoundingBox = new(),
            FeatureGeometry = new() { UuidOfAnotherPart = "outline" },
            Color = 0,
        });
        return geometry;
    }

    [Fact]
    public async Task A_design_geometry_goes_to_the_schema_classes_and_back()
    {
        var proto = PlanarGeometry();
        using var blobs = new BinaryBlobs();
        var converter = new Converters.DesignGeometryConverter(blobs);

        var goose = await converter.Convert(proto);

        Assert.Empty(Validators.Validate(goose));
        Assert.Equal("Planar2D", goose.Kind);
        Assert.Equal(4, goose.Lines2d!.Indices.Length);
        Assert.Equal("outline", goose.Parts![1].Geometry!.PartKey);

        var back = await converter.Convert(goose);
        Assert.Equal(proto.ToString(), back.ToString());
    }

    [Fact]
    public async Task A_part_on_an_unknown_material_is_rejected()
    {
        var proto = PlanarGeometry();
        proto.Parts.List[0].Feature.MaterialKey = "clay";
        using var blobs = new BinaryBlobs();

        var goose = await new Converters.DesignGeometryConverter(blobs).Convert(proto);

        var error = Assert.Single(Validators.Validate(goose));
        Assert.Contains("'clay'", error);
    }
}
