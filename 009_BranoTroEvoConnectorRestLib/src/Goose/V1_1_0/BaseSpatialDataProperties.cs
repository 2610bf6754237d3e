/*
 * Holds the common block for spatial data objects: the same six fields as BaseObjectProperties,
 * plus a bounding box and a coordinate reference system. Every field maps to a snake_case JSON key
 * through System.Text.Json attributes. The constructor assigns its eight arguments to the required
 * fields as given, so null or empty values pass straight through to serialization.
 */
namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0
{
    using System.Diagnostics.CodeAnalysis;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using BranoTro.Evo.ConnectorRestLib.Interfaces;

    public class BaseSpatialDataProperties : ISchema
    {

        [JsonInclude]
        [JsonPropertyName("name")]
        public required string Name;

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
        /// This nested type has the same shape as BaseObjectProperties.ExtensionsClass but is a
        /// separate type, so an instance of one cannot be assigned where the other is expected.
        /// </summary>
        public class ExtensionsClass
        {
            [JsonInclude]
            [JsonExtensionData]
            public Dictionary<string, object> Data = new();

            public ExtensionsClass()
            {
            }
        }

        [JsonInclude]
        [JsonPropertyName("tags")]
        public required TagsClass Tags;

        public class TagsClass
        {
            /// <summary>
            /// Tags are free-form key/value pairs. Since the dictionary is typed to object, values
            /// read back from JSON arrive as JsonElement rather than as strings or numbers.
            /// </summary>
            [JsonInclude]
            [JsonExtensionData]
            public Dictionary<string, object> Data = new();

            public TagsClass()
            {
            }
        }

        [JsonInclude]
        [JsonPropertyName("lineage")]
        public required Goose.V1_0_0.Lineage Lineage;

        /// <summary>
        /// BoundingBox and Crs come from V1_0_1 and Lineage from V1_0_0, so this 1.1.0 type reuses
        /// component types from earlier version namespaces.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("bounding_box")]
        public required Goose.V1_0_1.BoundingBox BoundingBox;

        [JsonInclude]
        [JsonPropertyName("coordinate_reference_system")]
        public required Goose.V1_0_1.Crs CoordinateReferenceSystem;

        public static string SchemaID { get { return "/components/base-spatial-data-properties/1.1.0/base-spatial-data-properties.schema.json"; } }
        public static Version SchemaVersion { get { return new Version("1.1.0"); } }
        public static string SchemaName { get { return "base-spatial-data-properties"; } }

        [SetsRequiredMembers]
        public BaseSpatialDataProperties(string name, string uuid, string description, ExtensionsClass extensions, TagsClass tags, Goose.V1_0_0.Lineage lineage, Goose.V1_0_1.BoundingBox boundingBox, Goose.V1_0_1.Crs coordinateReferenceSystem)
          {
            this.Name = name;
            this.Uuid = uuid;
            this.Description = description;
            this.Extensions = extensions;
            this.Tags = tags;
            this.Lineage = lineage;
            this.BoundingBox = boundingBox;
            this.CoordinateReferenceSystem = coordinateReferenceSystem;
          }
        }
}
