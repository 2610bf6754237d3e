/*
 * Maps the description of a category-type attribute to and from JSON: discipline and type strings
 * plus open-ended "extensions" and "tags" objects. Unlike AttributeDescription it has no unit or
 * scale. Each public field is serialized only through JsonInclude under its JsonPropertyName key.
 */
using BranoTro.Evo.ConnectorRestLib.Interfaces;
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Text.Json.Serialization;
#nullable enable
using System.Diagnostics.CodeAnalysis;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

/// <summary>
/// Detailed information of a single key-value-attribute in a 3D model that is a category type attribute
/// </summary>
public class CategoryAttributeDescription : ISchema
{
    [JsonInclude][JsonPropertyName("discipline")]
    public required string Discipline;

    [JsonInclude][JsonPropertyName("type")]
    public required string Type;

    [JsonInclude][JsonPropertyName("extensions")]
    public required ExtensionsClass Extensions;

    /// <summary>
    /// JsonExtensionData gathers any keys under "extensions" into Data when reading and writes them
    /// back as plain properties, so an empty dictionary becomes {}.
    /// </summary>
    public class ExtensionsClass
    {
        [JsonInclude, JsonExtensionData] public Dictionary<string, object?> Data = new Dictionary<string, object?>();

    }

    [JsonInclude][JsonPropertyName("tags")]
    public required TagsClass Tags;

    public class TagsClass
    {
        [JsonInclude, JsonExtensionData] public Dictionary<string, object?> Data = new Dictionary<string, object?>();

    }

    /// <summary>
    /// Stores the references passed in; Extensions and Tags share their dictionaries with the
    /// caller's objects.
    /// </summary>
    [SetsRequiredMembers] public CategoryAttributeDescription(string discipline, string type, ExtensionsClass extensions, TagsClass tags)
    {
        this.Discipline = discipline;
        this.Type = type;
        this.Extensions = extensions;
        this.Tags = tags;
    }

    public static string SchemaID => "/components/category-attribute-description/1.0.1/category-attribute-description.schema.json";
    public static Version SchemaVersion => new Version("1.0.1");
    public static string SchemaName => "category-attribute-description";
}
