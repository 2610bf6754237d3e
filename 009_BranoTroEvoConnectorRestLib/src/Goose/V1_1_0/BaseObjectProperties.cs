/*
 * Holds the name, uuid, description, extensions, tags and lineage block that other objects share,
 * as public fields that System.Text.Json writes under snake_case keys. An instance can be built
 * through the constructor, which assigns all six required fields from its arguments without
 * checks. It can also be built with an object initializer that sets each field. The static schema
 * members describe the type and are never written to JSON.
 */
namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0
{
    using System.Diagnostics.CodeAnalysis;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using BranoTro.Evo.ConnectorRestLib.Interfaces;

    public class BaseObjectProperties : ISchema
    {

        [JsonInclude]
        [JsonPropertyName("name")]
        public required string Name;

        /// <summary>
        /// JsonIgnoreCondition.Never overrides any serializer-wide ignore setting, so the uuid key
        /// is written even when the field holds null.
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

        public class ExtensionsClass
        {
            /// <summary>
            /// Extension data collects every key of the incoming extensions object into this
            /// dictionary, and writes each entry back as a key of that object. Because it starts
            /// empty, a new instance serializes as {}.
            /// </summary>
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
            [JsonInclude]
            [JsonExtensionData]
            public Dictionary<string, object> Data = new();

            public TagsClass()
            {
            }
        }

        /// <summary>
        /// Lineage is taken from the V1_0_0 namespace while the class itself is versioned 1.1.0.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("lineage")]
        public required Goose.V1_0_0.Lineage Lineage;

        public static string SchemaID { get { return "/components/base-object-properties/1.1.0/base-object-properties.schema.json"; } }
        /// <summary>
        /// Builds a new Version on each access.
        /// </summary>
        public static Version SchemaVersion { get { return new Version("1.1.0"); } }
        public static string SchemaName { get { return "base-object-properties"; } }

        [SetsRequiredMembers]
        public BaseObjectProperties(string name, string uuid, string description, ExtensionsClass extensions, TagsClass tags, Goose.V1_0_0.Lineage lineage)
          {
            this.Name = name;
            this.Uuid = uuid;
            this.Description = description;
            this.Extensions = extensions;
            this.Tags = tags;
            this.Lineage = lineage;
          }
        }
}
