/*
 * Describes a full design-geometry object: identity and metadata, open-ended extensions and tags,
 * lineage, bounding box, coordinate reference system, materials, shared 2D and 3D vertex and line
 * tables, and parts. It serializes through System.Text.Json, with fields opted in by [JsonInclude]
 * and renamed to snake_case. Unlike the component records, it carries its own schema path in the
 * Schema field, with SchemaValue as the expected content.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0;
/// <summary>
/// Generated from goosefile: /objects/design-geometry/1.1.0/design-geometry.schema.json
/// </summary>
public class DesignGeometry : ISchema
{
    public static string SchemaID => "/objects/design-geometry/1.1.0/design-geometry.schema.json";

    /// <summary>
    /// Same string as SchemaID, kept as a readonly field for filling the Schema field; the
    /// constructor does not check that schema matches it.
    /// </summary>
    public static readonly string SchemaValue = "/objects/design-geometry/1.1.0/design-geometry.schema.json";

    [JsonInclude]
    [JsonPropertyName("name")]
    public required string Name;

    /// <summary>
    /// JsonIgnoreCondition.Never forces uuid into the output even when Uuid is null, overriding any
    /// serializer-wide setting such as WhenWritingNull.
    /// </summary>
    [JsonInclude]
    [JsonPropertyName("uuid")]
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public required string Uuid;

    [JsonInclude]
    [JsonPropertyName("description")]
    public required string Description;

    [JsonInclude]
    [JsonPropertyName("extensions")]
    public required ExtensionsClass Extensions;
    /// <summary>
    /// Open-ended bag: [JsonExtensionData] sends every JSON property of the extensions object into
    /// Data on read and writes each entry back out as a property; values read this way arrive as
    /// JsonElement because the value type is object.
    /// </summary>
    public class ExtensionsClass
    {
        [JsonInclude]
        [JsonExtensionData]
        public Dictionary<string, object> Data = [];
    }

    [JsonInclude]
    [JsonPropertyName("tags")]
    public required TagsClass Tags;
    /// <summary>
    /// Same pattern as ExtensionsClass, applied to tags; Data starts as an empty dictionary, so a
    /// freshly built instance serializes as an empty JSON object.
    /// </summary>
    public class TagsClass
    {
        [JsonInclude]
        [JsonExtensionData]
        public Dictionary<string, object> Data = [];
    }

    [JsonInclude]
    [JsonPropertyName("lineage")]
    public required Lineage Lineage;

    [JsonInclude]
    [JsonPropertyName("bounding_box")]
    public required BoundingBox BoundingBox;

    [JsonInclude]
    [JsonPropertyName("coordinate_reference_system")]
    public required Crs CoordinateReferenceSystem;

    [JsonInclude]
    [JsonPropertyName("schema")]
    public required string Schema;

    [JsonInclude]
    [JsonPropertyName("kind")]
    public required string Kind;

    [JsonInclude]
    [JsonPropertyName("distance_unit")]
    public required string DistanceUnit;

    [JsonInclude]
    [JsonPropertyName("materials")]
    public required Material[] Materials;

    [JsonInclude]
    [JsonPropertyName("vertices_2d")]
    public required Vertices2d Vertices2d;

    [JsonInclude]
    [JsonPropertyName("vertices_3d")]
    public required Vertices3d Vertices3d;

    [JsonInclude]
    [JsonPropertyName("lines_2d")]
    public required Lines2dIndices Lines2d;

    [JsonInclude]
    [JsonPropertyName("lines_3d")]
    public required Lines3dIndices Lines3d;

    [JsonInclude]
    [JsonPropertyName("parts")]
    public required GeometryPart[] Parts;

    public static Version SchemaVersion => new("1.1.0");

    public static string SchemaName => "design-geometry";



    [SetsRequiredMembers]
    public DesignGeometry(string name, string uuid, string description, ExtensionsClass extensions, TagsClass tags, Lineage lineage, BoundingBox boundingBox, Crs coordinateReferenceSystem, string schema, string kind, string distanceUnit, Material[] materials, Vertices2d vertices2d, Vertices3d vertices3d, Lines2dIndices lines2d, Lines3dIndices lines3d, GeometryPart[] parts)
    {
        Name = name;
        Uuid = uuid;
        Description = description;
        Extensions = extensions;
        Tags = tags;
        Lineage = lineage;
        BoundingBox = boundingBox;
        CoordinateReferenceSystem = coordinateReferenceSystem;
        Schema = schema;
        Kind = kind;
        DistanceUnit = distanceUnit;
        Materials = materials;
        Vertices2d = vertices2d;
        Vertices3d = vertices3d;
        Lines2d = lines2d;
        Lines3d = lines3d;
        Parts = parts;
    }


}
