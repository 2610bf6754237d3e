/*
 * Describes a geological-model-meshes object at schema 2.2.0 as a System.Text.Json model, mapping
 * each snake_case JSON property onto a field. The static SchemaID, SchemaVersion and SchemaName
 * members satisfy ISchema, so GetObjectResponse.AsObject can read T.SchemaID and upgrade raw
 * object JSON to this version before deserializing it into this class. Nested classes hold
 * folders, embedded volumes and surfaces, and the triangle geometry with its parts. The
 * extensions, tags and folder classes keep unmapped JSON members in extension-data dictionaries.
 * Fields marked required must be present in the JSON, while the attribute arrays may be absent and
 * then stay null.
 */
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0;
using BranoTro.Evo.ConnectorRestLib.Interfaces;
using System.Diagnostics.CodeAnalysis;
using System.Text.Encodings.Web;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V2_2_0;

public class GeologicalModelMeshes : ISchema
{
    /// <summary>
    /// AsObject reads this as T.SchemaID to pick the upgrade target; it holds the same text as
    /// SchemaValue, so the two change together.
    /// </summary>
    public static string SchemaID => "/objects/geological-model-meshes/2.2.0/geological-model-meshes.schema.json";

    /// <summary>
    /// Builds a new Version on each read; parsing "2.2.0" gives major 2, minor 2, build 0.
    /// </summary>
    public static Version SchemaVersion => new Version("2.2.0");

    public static string SchemaName => "geological-model-meshes";

    /// <summary>
    /// Marked SetsRequiredMembers so callers can use it without an object initializer; it assigns
    /// every field except the two attribute arrays, which stay null.
    /// </summary>
    [SetsRequiredMembers]
    public GeologicalModelMeshes(string name, string uuid, string description, ExtensionsClass extensions,
        TagsClass tags, Lineage lineage, BoundingBox boundingBox, Crs coordinateReferenceSystem, string schema,
        FolderClass[] folders, TriangleGeometryClass triangleGeometry, Material[] materials,
        GmEmbeddedVolumeClass[] volumes, GmEmbeddedSurfaceClass[] surfaces)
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
        Folders = folders;
        TriangleGeometry = triangleGeometry;
        Materials = materials;
        Volumes = volumes;
        Surfaces = surfaces;
    }

    #region Interface ISchema

    /// <summary>
    /// A static readonly field rather than a property, with the same path as SchemaID; editing only
    /// one leaves them out of step.
    /// </summary>
    public static readonly string SchemaValue = "/objects/geological-model-meshes/2.2.0/geological-model-meshes.schema.json";

    #endregion

    [JsonInclude]
    [JsonPropertyName("name")]
    public required string Name;

    /// <summary>
    /// Condition Never writes uuid even when it is null, overriding any serializer-wide ignore
    /// setting.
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

    [JsonInclude]
    [JsonPropertyName("tags")]
    public required TagsClass Tags;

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
    [JsonPropertyName("folders")]
    public required FolderClass[] Folders;

    [JsonInclude]
    [JsonPropertyName("triangle_geometry")]
    public required TriangleGeometryClass TriangleGeometry;

    [JsonInclude]
    [JsonPropertyName("materials")]
    public required Material[] Materials;

    [JsonInclude]
    [JsonPropertyName("volumes")]
    public required GmEmbeddedVolumeClass[] Volumes;

    /// <summary>
    /// Not required, so a missing volume_attributes leaves this null; a present array is kept as
    /// raw JsonNode items, not typed values.
    /// </summary>
    [JsonInclude]
    [JsonPropertyName("volume_attributes")]
    public JsonArray VolumeAttributes;

    [JsonInclude]
    [JsonPropertyName("surfaces")]
    public required GmEmbeddedSurfaceClass[] Surfaces;

    /// <summary>
    /// Handled like VolumeAttributes: optional, kept raw, and null when absent.
    /// </summary>
    [JsonInclude]
    [JsonPropertyName("surface_attributes")]
    public JsonArray SurfaceAttributes;


    public class FolderClass
    {
        [SetsRequiredMembers]
        public FolderClass(string name)
        {
            Name = name;
        }

        [JsonInclude]
        [JsonPropertyName("name")]
        public required string Name;

        /// <summary>
        /// Gathers every folder JSON member other than name, with values read as JsonElement, and
        /// writes them back on serialization.
        /// </summary>
        [JsonInclude]
        [JsonExtensionData]
        public Dictionary<string, object> Items = new();
    }

    /// <summary>
    /// Has the same fields and JSON names as GmEmbeddedSurfaceClass, but the two are separate
    /// types, so changing one leaves the other unchanged.
    /// </summary>
    public class GmEmbeddedVolumeClass
    {
        [SetsRequiredMembers]
        public GmEmbeddedVolumeClass(string name, string description, MeshQuality quality, ReversibleIndex[] parts,
            string materialKey, string feature)
        {
            Name = name;
            Description = description;
            Quality = quality;
            Parts = parts;
            MaterialKey = materialKey;
            Feature = feature;
        }

        [JsonInclude]
        [JsonPropertyName("name")]
        public required string Name;

        [JsonInclude]
        [JsonPropertyName("description")]
        public required string Description;

        [JsonInclude]
        [JsonPropertyName("quality")]
        public required MeshQuality Quality;

        [JsonInclude]
        [JsonPropertyName("parts")]
        public required ReversibleIndex[] Parts;

        [JsonInclude]
        [JsonPropertyName("material_key")]
        public required string MaterialKey;

        [JsonInclude]
        [JsonPropertyName("feature")]
        public required string Feature;
    }

    public class GmEmbeddedSurfaceClass
    {
        [SetsRequiredMembers]
        public GmEmbeddedSurfaceClass(string name, string description, MeshQuality quality, ReversibleIndex[] parts, string materialKey, string feature)
        {
            Name = name;
            Description = description;
            Quality = quality;
            Parts = parts;
            MaterialKey = materialKey;
            Feature = feature;
        }

        [JsonInclude]
        [JsonPropertyName("name")]
        public required string Name;

        [JsonInclude]
        [JsonPropertyName("description")]
        public required string Description;

        [JsonInclude]
        [JsonPropertyName("quality")]
        public required MeshQuality Quality;

        [JsonInclude]
        [JsonPropertyName("parts")]
        public required ReversibleIndex[] Parts;

        [JsonInclude]
        [JsonPropertyName("material_key")]
        public required string MaterialKey;

        [JsonInclude]
        [JsonPropertyName("feature")]
        public required string Feature;
    }

    /// <summary>
    /// Has no named members, so every property of the extensions object lands in Data under its
    /// JSON name; an empty object gives an empty dictionary.
    /// </summary>
    public class ExtensionsClass
    {
        [JsonInclude]
        [JsonExtensionData]
        public Dictionary<string, object> Data = new();
    }

    /// <summary>
    /// Works like ExtensionsClass for the tags object; Data starts as an empty dictionary, so it is
    /// non-null even when tags has no members.
    /// </summary>
    public class TagsClass
    {
        [JsonInclude]
        [JsonExtensionData]
        public Dictionary<string, object> Data = new();
    }

    public class TriangleGeometryClass
    {
        [SetsRequiredMembers]
        public TriangleGeometryClass(Triangles triangles, PartsClass parts)
        {
            Triangles = triangles;
            Parts = parts;
        }

        [JsonInclude]
        [JsonPropertyName("triangles")]
        public required Triangles Triangles;

        [JsonInclude]
        [JsonPropertyName("parts")]
        public required PartsClass Parts;

        /// <summary>
        /// Nested in TriangleGeometryClass, so outside code names it
        /// TriangleGeometryClass.PartsClass; it maps chunks and triangle_indices, both required.
        /// </summary>
        public class PartsClass
        {
            [SetsRequiredMembers]
            public PartsClass(IndexArray2 chunks, IndexArray1 triangleIndices)
            {
                Chunks = chunks;
                TriangleIndices = triangleIndices;
            }

            /// <summary>
            /// Optional like the top-level attribute arrays: a missing attributes entry leaves this
            /// null, and the constructor never sets it.
            /// </summary>
            [JsonInclude]
            [JsonPropertyName("attributes")]
            public JsonArray Attributes;

            [JsonInclude]
            [JsonPropertyName("chunks")]
            public required IndexArray2 Chunks;

            [JsonInclude]
            [JsonPropertyName("triangle_indices")]
            public required IndexArray1 TriangleIndices;
        }
    }
}
