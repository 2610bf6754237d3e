extern alias Connector;

using BranoTro.Evo.ConnectorRestLib;
using Google.Protobuf;
using Xunit;
using Converters = Connector::BranoTro.Evo.Connector.Converters;
using Proto = Connector::BranoTro.EvoService.V1;
using Validators = Connector::BranoTro.Evo.Connector.Validators;

namespace Connector.Tests;

/// <summary>Converters and validators that need no server, on the connector's own types.</summary>
public class ConverterTests
{
    /// <summary>The publish tests' pit outline, as the connector's own message.</summary>
    static Proto.DesignGeometry Pit() => Proto.DesignGeometry.Parser.ParseFrom(PublishImportTests.Pit("Pit").ToByteArray());

    [Fact]
    public async Task A_design_geometry_goes_to_the_schema_classes_and_back()
    {
        var proto = Pit();
        using var blobs = new BinaryBlobs();
        var converter = new Converters.DesignGeometryConverter(blobs);

        var goose = await converter.Convert(proto);

        Assert.Empty(Validators.Validate(goose));
        Assert.Equal("Planar2D", goose.Kind);
        Assert.Equal(2, goose.Lines2d!.Indices.Length);
        Assert.Equal("outline", goose.Parts![1].Geometry!.PartKey);

        var back = await converter.Convert(goose);
        Assert.Equal(proto, back);
    }

    [Fact]
    public async Task A_design_geometry_without_a_name_or_3D_lines_goes_there_and_back_without_them()
    {
        var proto = Pit();
        proto.BaseSpatialDataProperties.BaseObjectProperties.ClearName();
        proto.Vertices3D.List.Clear();
        proto.Lines3DIndices.List.Clear();
        using var blobs = new BinaryBlobs();
        var converter = new Converters.DesignGeometryConverter(blobs);

        var goose = await converter.Convert(proto);

        Assert.Null(goose.Vertices3d);
        Assert.Null(goose.Lines3d);
        var back = await converter.Convert(goose);
        Assert.False(back.BaseSpatialDataProperties.BaseObjectProperties.HasName);
        Assert.Null(back.Vertices3D);
    }

    [Fact]
    public async Task A_part_on_an_unknown_material_is_rejected()
    {
        var proto = Pit();
        proto.Parts.List[0].Feature.MaterialKey = "sand";
        using var blobs = new BinaryBlobs();

        var goose = await new Converters.DesignGeometryConverter(blobs).Convert(proto);

        var error = Assert.Single(Validators.Validate(goose));
        Assert.Contains("'sand'", error);
    }
}
