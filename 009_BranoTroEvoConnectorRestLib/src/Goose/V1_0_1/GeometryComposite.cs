using BranoTro.Evo.ConnectorRestLib.Interfaces;
using System;
using System.Numerics;
using System.Text.Json.Serialization;
#nullable enable
using System.Diagnostics.CodeAnalysis;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

/// <summary>
/// A geometry object that contains one or more representations of the same object. Namely, it can contain
/// Boundary Representation (BREP), a mesh approximation, points, and/or curves.
/// A composite is a special use case of geometry that is not included in GeometryParts.
/// </summary>
public class GeometryComposite : ISchema
{
    /// <summary>
    /// All representations in a composite describe the same object; every field is required and
    /// serialized even if empty.
    /// </summary>
    [JsonInclude][JsonPropertyName("brep_container")]
    public required BrepContainer BrepContainer;

    [JsonInclude][JsonPropertyName("mesh")]
    public required SurfaceMesh Mesh;

    /// <summary>
    /// Points2d and Points3d are long arrays, so they hold indices or keys rather than coordinates.
    /// </summary>
    [JsonInclude][JsonPropertyName("points_2d")]
    public required long[] Points2d;

    [JsonInclude][JsonPropertyName("polylines_2d")]
    public required Polyline2d[] Polylines2d;

    [JsonInclude][JsonPropertyName("points_3d")]
    public required long[] Points3d;

    [JsonInclude][JsonPropertyName("polylines_3d")]
    public required Polyline3d[] Polylines3d;

    /// <summary>
    /// Assigns all six representations without validation; null arrays serialize as JSON null.
    /// </summary>
    [SetsRequiredMembers] public GeometryComposite(BrepContainer brepContainer, SurfaceMesh mesh, long[] points2d, Polyline2d[] polylines2d, long[] points3d, Polyline3d[] polylines3d)
    {
        BrepContainer = brepContainer;
        Mesh = mesh;
        Points2d = points2d;
        Polylines2d = polylines2d;
        Points3d = points3d;
        Polylines3d = polylines3d;
    }

    public static string SchemaID => "/components/geometry-composite/1.0.1/geometry-composite.schema.json";
    public static Version SchemaVersion => new Version("1.0.1");
    public static string SchemaName => "geometry-composite";
}
