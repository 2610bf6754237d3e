using BranoTro.Evo.ConnectorRestLib.Interfaces;
using System;
using System.Numerics;
using System.Text.Json.Serialization;
#nullable enable
using System.Diagnostics.CodeAnalysis;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

/// <summary>
/// A container, or instance, of geometry, graphical features, material properties, and layers.
/// This part could be a non-geological of geological object, e.g., a well, survey, grid, topography,
/// image, seismic section, well log, or model.
/// When more than one geometry type is defined in the container, they all must comprise the same part.
/// For example, if both triangulated mesh and BREP exist, they must be the same model.
/// GeometryParts are only used to compose surface geometry alone. For Solid and Composite Geometry,
/// use GeometryComposite.
/// </summary>
public class GeometryPart : ISchema
{
    /// <summary>
    /// Key identifies this part; GeometryClass.PartKey is a separate string and is not checked
    /// against it.
    /// </summary>
    [JsonInclude][JsonPropertyName("key")]
    public required string Key;

    [JsonInclude][JsonPropertyName("name")]
    public required string Name;

    [JsonInclude][JsonPropertyName("data_source")]
    public required string DataSource;

    [JsonInclude][JsonPropertyName("feature")]
    public required FeatureClass Feature;

    /// <summary>
    /// Feature describes the part's visual and material grouping; MaterialKey refers to a material
    /// defined elsewhere.
    /// </summary>
    public class FeatureClass
    {
        [JsonInclude][JsonPropertyName("name")]
        public required string Name;

        [JsonInclude][JsonPropertyName("kind")]
        public required string Kind;

        [JsonInclude][JsonPropertyName("material_key")]
        public required string MaterialKey;

        [SetsRequiredMembers] public FeatureClass(string name, string kind, string materialKey)
        {
            this.Name = name;
            this.Kind = kind;
            this.MaterialKey = materialKey;
        }
    }

    /// <summary>
    /// Transform is a flat double array; its length and layout are not checked here.
    /// </summary>
    [JsonInclude][JsonPropertyName("transform")]
    public required double[] Transform;

    [JsonInclude][JsonPropertyName("bounding_box")]
    public required BoundingBox BoundingBox;

    [JsonInclude][JsonPropertyName("layer")]
    public required string Layer;

    /// <summary>
    /// Color is a nullable integer, so a missing color is written as null rather than a default.
    /// </summary>
    [JsonInclude][JsonPropertyName("color")]
    public required long? Color;

    [JsonInclude][JsonPropertyName("geometry")]
    public required GeometryClass Geometry;

    /// <summary>
    /// All geometry kinds here must describe the same part; this container is used for surface
    /// geometry, while solids and composites use GeometryComposite.
    /// </summary>
    public class GeometryClass
    {
        [JsonInclude][JsonPropertyName("part_key")]
        public required string PartKey;

        [JsonInclude][JsonPropertyName("brep_container")]
        public required BrepContainer BrepContainer;

        [JsonInclude][JsonPropertyName("mesh")]
        public required SurfaceMesh Mesh;

        [JsonInclude][JsonPropertyName("points_2d")]
        public required long[] Points2d;

        [JsonInclude][JsonPropertyName("polylines_2d")]
        public required Polyline2d[] Polylines2d;

        [JsonInclude][JsonPropertyName("points_3d")]
        public required long[] Points3d;

        [JsonInclude][JsonPropertyName("polylines_3d")]
        public required Polyline3d[] Polylines3d;

        /// <summary>
        /// Every representation is required, so callers must supply empty arrays or objects for
        /// kinds the part lacks.
        /// </summary>
        [SetsRequiredMembers] public GeometryClass(string partKey, BrepContainer brepContainer, SurfaceMesh mesh, long[] points2d, Polyline2d[] polylines2d, long[] points3d, Polyline3d[] polylines3d)
        {
            this.PartKey = partKey;
            this.BrepContainer = brepContainer;
            this.Mesh = mesh;
            this.Points2d = points2d;
            this.Polylines2d = polylines2d;
            this.Points3d = points3d;
            this.Polylines3d = polylines3d;
        }
    }

    /// <summary>
    /// Nine arguments map one-to-one to the JSON properties; none is validated.
    /// </summary>
    [SetsRequiredMembers] public GeometryPart(string key, string name, string dataSource, FeatureClass feature, double[] transform, BoundingBox boundingBox, string layer, long? color, GeometryClass geometry)
    {
        this.Key = key;
        this.Name = name;
        this.DataSource = dataSource;
        this.Feature = feature;
        this.Transform = transform;
        this.BoundingBox = boundingBox;
        this.Layer = layer;
        this.Color = color;
        this.Geometry = geometry;
    }

    public static string SchemaID => "/components/geometry-part/1.0.1/geometry-part.schema.json";
    public static Version SchemaVersion => new Version("1.0.1");
    public static string SchemaName => "geometry-part";
}
