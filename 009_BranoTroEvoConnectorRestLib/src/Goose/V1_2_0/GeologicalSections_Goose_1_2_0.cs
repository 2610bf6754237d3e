/*
 * Models the geological-sections object as public fields that System.Text.Json maps to snake_case
 * JSON names. Nested classes cover folders, sections, polygon volumes and polyline surfaces. Each
 * section carries two IndicesRangeClass offset/count pairs named volumes and surfaces, while the
 * volume and surface arrays themselves sit on the top-level object. Lineage, bounding box,
 * coordinate system, line geometry, materials and rotation reuse classes from older Goose
 * namespaces. Required members are set either through the SetsRequiredMembers constructors or
 * through an object initializer, and the three attribute arrays are optional and left null by the
 * constructor.
 */
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0 {

public class GeologicalSections : ISchema {

public static string SchemaID { get { return "/objects/geological-sections/1.2.0/geological-sections.schema.json"; } }
/// <summary>
/// Builds a new Version object on every read, so compare results by value (Equals or ==) rather
/// than by reference.
/// </summary>
public static System.Version SchemaVersion { get { return new System.Version("1.2.0"); } }
public static string SchemaName { get { return "geological-sections"; } }

/// <summary>
/// Fields carry JsonInclude because System.Text.Json skips public fields unless told otherwise; the
/// same attribute list supplies the JSON name.
/// </summary>
[JsonInclude, JsonPropertyName("name")]
public required string Name;
/// <summary>
/// Condition=Never makes uuid appear in output even when null, overriding any global ignore setting
/// in the serializer options.
/// </summary>
[JsonInclude, JsonPropertyName("uuid"), JsonIgnore(Condition=JsonIgnoreCondition.Never)]
public required string Uuid;
[JsonInclude, JsonPropertyName("description")]
public required string Description;
/// <summary>
/// ExtensionsClass and TagsClass below are open dictionaries, so any JSON object shape is accepted
/// for these two properties.
/// </summary>
[JsonInclude, JsonPropertyName("extensions")]
public required ExtensionsClass Extensions;
[JsonInclude, JsonPropertyName("tags")]
public required TagsClass Tags;
[JsonInclude, JsonPropertyName("lineage")]
public required Goose.V1_0_0.Lineage Lineage;
[JsonInclude, JsonPropertyName("bounding_box")]
public required Goose.V1_0_1.BoundingBox BoundingBox;
[JsonInclude, JsonPropertyName("coordinate_reference_system")]
public required Goose.V1_0_1.Crs CoordinateReferenceSystem;
/// <summary>
/// Filled from the constructor argument as given; nothing compares it with SchemaValue, so passing
/// GeologicalSections.SchemaValue is what keeps the two equal.
/// </summary>
[JsonInclude, JsonPropertyName("schema")]
public required string Schema;
[JsonInclude, JsonPropertyName("folders")]
public required FolderClass[] Folders;
[JsonInclude, JsonPropertyName("line_geometry")]
public required Goose.V1_0_0.EmbeddedLineGeometry LineGeometry;
/// <summary>
/// Volumes and surfaces name a material only through their MaterialKey string; this class does not
/// resolve that link.
/// </summary>
[JsonInclude, JsonPropertyName("materials")]
public required Goose.V1_0_1.Material[] Materials;
[JsonInclude, JsonPropertyName("sections")]
public required SectionClass[] Sections;
/// <summary>
/// Not a constructor parameter, so it is null after construction; with default serializer options a
/// null is written as "section_attributes": null.
/// </summary>
[JsonInclude, JsonPropertyName("section_attributes")]
public JsonArray SectionAttributes;
[JsonInclude, JsonPropertyName("volumes")]
public required GmEmbeddedPolygonVolumeClass[] Volumes;
[JsonInclude, JsonPropertyName("volume_attributes")]
public JsonArray VolumeAttributes;
[JsonInclude, JsonPropertyName("surfaces")]
public required GmEmbeddedPolylineSurfaceClass[] Surfaces;
[JsonInclude, JsonPropertyName("surface_attributes")]
public JsonArray SurfaceAttributes;
/// <summary>
/// A plain string array; nothing here checks its entries against the Layer strings on volumes and
/// surfaces.
/// </summary>
[JsonInclude, JsonPropertyName("layer_order")]
public required string[] LayerOrder;

/// <summary>
/// Holds the same path string as SchemaID; as a static field it is not serialized and only serves
/// as the value to place in Schema.
/// </summary>
public static readonly string SchemaValue = "/objects/geological-sections/1.2.0/geological-sections.schema.json";

// <summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.GeologicalSections.FolderClass
// </summary>
public class FolderClass {
    [JsonInclude, JsonPropertyName("name")]
    public required string Name;
    /// <summary>
    /// Every JSON property of a folder other than name is collected here on read, each value held
    /// as a JsonElement, and written back as siblings of name on write, so unknown folder content
    /// round-trips.
    /// </summary>
    [System.Text.Json.Serialization.JsonInclude, System.Text.Json.Serialization.JsonExtensionData]
    public System.Collections.Generic.Dictionary<string, object> Items = new System.Collections.Generic.Dictionary<string, object>();

    /// <summary>
    /// SetsRequiredMembers lets new FolderClass("x") compile without an object initializer; the
    /// compiler trusts the attribute and does not check that Name was actually set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public FolderClass
    (
        string name
    )
    {
        Name = name;
    }
}
// </summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.GeologicalSections.FolderClass
// </summary>

// <summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.GeologicalSections.IndicesRangeClass
// </summary>
public class IndicesRangeClass {
    /// <summary>
    /// Nullable, so a range may carry a JSON null offset or count; no check ties either value to
    /// the length of any array.
    /// </summary>
    [JsonInclude, JsonPropertyName("offset")]
    public required System.Nullable<long> Offset;
    [JsonInclude, JsonPropertyName("count")]
    public required System.Nullable<long> Count;

    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public IndicesRangeClass
    (
        System.Nullable<long> offset,
        System.Nullable<long> count
    )
    {
        Offset = offset;
        Count = count;
    }
}
// </summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.GeologicalSections.IndicesRangeClass
// </summary>

// <summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.GeologicalSections.SectionClass
// </summary>
public class SectionClass {
    /// <summary>
    /// One entry of Sections; Origin has no fixed length here, so its element count is taken as
    /// given.
    /// </summary>
    [JsonInclude, JsonPropertyName("name")]
    public required string Name;
    [JsonInclude, JsonPropertyName("description")]
    public required string Description;
    [JsonInclude, JsonPropertyName("origin")]
    public required double[] Origin;
    [JsonInclude, JsonPropertyName("rotation")]
    public required Goose.V1_1_0.Rotation Rotation;
    [JsonInclude, JsonPropertyName("volumes")]
    public required IndicesRangeClass Volumes;
    [JsonInclude, JsonPropertyName("surfaces")]
    public required IndicesRangeClass Surfaces;

    /// <summary>
    /// All six members are required, and this constructor fills them one to one without validation.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public SectionClass
    (
        string name,
        string description,
        double[] origin,
        Goose.V1_1_0.Rotation rotation,
        IndicesRangeClass volumes,
        IndicesRangeClass surfaces
    )
    {
        Name = name;
        Description = description;
        Origin = origin;
        Rotation = rotation;
        Volumes = volumes;
        Surfaces = surfaces;
    }
}
// </summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.GeologicalSections.SectionClass
// </summary>

// <summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.GeologicalSections.GmEmbeddedPolygonVolumeClass
// </summary>
public class GmEmbeddedPolygonVolumeClass {
    /// <summary>
    /// A volume holds its geometry as Parts (ReversibleIndex values) and InternalRings
    /// (EmbeddedPolylineObject values), both from V1_0_0, plus string keys for material, feature
    /// and layer.
    /// </summary>
    [JsonInclude, JsonPropertyName("name")]
    public required string Name;
    [JsonInclude, JsonPropertyName("description")]
    public required string Description;
    [JsonInclude, JsonPropertyName("parts")]
    public required Goose.V1_0_0.ReversibleIndex[] Parts;
    [JsonInclude, JsonPropertyName("material_key")]
    public required string MaterialKey;
    [JsonInclude, JsonPropertyName("feature")]
    public required string Feature;
    [JsonInclude, JsonPropertyName("layer")]
    public required string Layer;
    [JsonInclude, JsonPropertyName("internal_rings")]
    public required Goose.V1_0_0.EmbeddedPolylineObject[] InternalRings;

    /// <summary>
    /// Parameter order is parts, materialKey, feature, layer, internalRings, while the surface
    /// constructor takes parts, layer, materialKey, feature; all are strings, so a swapped argument
    /// still compiles and is written under the wrong JSON name.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public GmEmbeddedPolygonVolumeClass
    (
        string name,
        string description,
        Goose.V1_0_0.ReversibleIndex[] parts,
        string materialKey,
        string feature,
        string layer,
        Goose.V1_0_0.EmbeddedPolylineObject[] internalRings
    )
    {
        Name = name;
        Description = description;
        Parts = parts;
        MaterialKey = materialKey;
        Feature = feature;
        Layer = layer;
        InternalRings = internalRings;
    }
}
// </summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.GeologicalSections.GmEmbeddedPolygonVolumeClass
// </summary>

// <summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.GeologicalSections.GmEmbeddedPolylineSurfaceClass
// </summary>
public class GmEmbeddedPolylineSurfaceClass {
    /// <summary>
    /// Same fields as the volume class except InternalRings.
    /// </summary>
    [JsonInclude, JsonPropertyName("name")]
    public required string Name;
    [JsonInclude, JsonPropertyName("description")]
    public required string Description;
    [JsonInclude, JsonPropertyName("parts")]
    public required Goose.V1_0_0.ReversibleIndex[] Parts;
    [JsonInclude, JsonPropertyName("layer")]
    public required string Layer;
    [JsonInclude, JsonPropertyName("material_key")]
    public required string MaterialKey;
    [JsonInclude, JsonPropertyName("feature")]
    public required string Feature;

    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public GmEmbeddedPolylineSurfaceClass
    (
        string name,
        string description,
        Goose.V1_0_0.ReversibleIndex[] parts,
        string layer,
        string materialKey,
        string feature
    )
    {
        Name = name;
        Description = description;
        Parts = parts;
        Layer = layer;
        MaterialKey = materialKey;
        Feature = feature;
    }
}
// </summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.GeologicalSections.GmEmbeddedPolylineSurfaceClass
// </summary>

// <summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.GeologicalSections.ExtensionsClass
// </summary>
public class ExtensionsClass {
    /// <summary>
    /// The class declares no named members, so every property of the extensions object lands here;
    /// the dictionary starts empty, so an untouched instance serializes as {}.
    /// </summary>
    [System.Text.Json.Serialization.JsonInclude, System.Text.Json.Serialization.JsonExtensionData]
    public System.Collections.Generic.Dictionary<string, object?> Data = new System.Collections.Generic.Dictionary<string, object?>();
}
// </summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.GeologicalSections.ExtensionsClass
// </summary>

// <summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.GeologicalSections.TagsClass
// </summary>
public class TagsClass {
    /// <summary>
    /// Same open-dictionary pattern as ExtensionsClass, kept as a separate type for the tags
    /// property.
    /// </summary>
    [System.Text.Json.Serialization.JsonInclude, System.Text.Json.Serialization.JsonExtensionData]
    public System.Collections.Generic.Dictionary<string, object?> Data = new System.Collections.Generic.Dictionary<string, object?>();
}
// </summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.GeologicalSections.TagsClass
// </summary>

[System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
public GeologicalSections
(
    string name,
    string uuid,
    string description,
    ExtensionsClass extensions,
    TagsClass tags,
    Goose.V1_0_0.Lineage lineage,
    Goose.V1_0_1.BoundingBox boundingBox,
    Goose.V1_0_1.Crs coordinateReferenceSystem,
    string schema,
    FolderClass[] folders,
    Goose.V1_0_0.EmbeddedLineGeometry lineGeometry,
    Goose.V1_0_1.Material[] materials,
    SectionClass[] sections,
    GmEmbeddedPolygonVolumeClass[] volumes,
    GmEmbeddedPolylineSurfaceClass[] surfaces,
    string[] layerOrder
)
{
    // Assigns every required field from its parameter with no null checks and no copying, so the
    // object shares the caller's arrays; SectionAttributes, VolumeAttributes and SurfaceAttributes
    // are not parameters and stay null.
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
    LineGeometry = lineGeometry;
    Materials = materials;
    Sections = sections;
    Volumes = volumes;
    Surfaces = surfaces;
    LayerOrder = layerOrder;
}
}
} // end namespace
