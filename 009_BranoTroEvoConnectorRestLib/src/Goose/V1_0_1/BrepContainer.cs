/*
 * Bundles one boundary representation for JSON exchange: format and producer strings, a
 * SurfaceMesh under "discretized_brep" and the binary BREP column described by the nested
 * BrepClass. The outer constructor and BrepClass's constructor store their arguments as passed. As
 * in the sibling schema classes, static members such as SchemaID, WidthValue and DataTypeValue
 * carry schema facts and are not serialized.
 */
using BranoTro.Evo.ConnectorRestLib.Interfaces;
using System;
using System.Numerics;
using System.Text.Json.Serialization;
#nullable enable
using System.Diagnostics.CodeAnalysis;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

/// <summary>
/// Contains a Boundary Representation (BREP) in a binary representation along with a triangulated
/// mesh approximation of the surface.
/// </summary>
public class BrepContainer : ISchema
{
    [JsonInclude][JsonPropertyName("format")]
    public required string Format;

    [JsonInclude][JsonPropertyName("producer")]
    public required string Producer;

    [JsonInclude][JsonPropertyName("discretized_brep")]
    public required SurfaceMesh DiscretizedBrep;

    [JsonInclude][JsonPropertyName("brep")]
    public required BrepClass Brep;

    [SetsRequiredMembers] public BrepContainer(string format, string producer, SurfaceMesh discretizedBrep, BrepClass brep)
    {
        this.Format = format;
        this.Producer = producer;
        this.DiscretizedBrep = discretizedBrep;
        this.Brep = brep;
    }

    public static string SchemaID => "/components/brep-container/1.0.1/brep-container.schema.json";
    public static Version SchemaVersion => new Version("1.0.1");
    public static string SchemaName => "brep-container";

    /// <summary>
    /// Describes the BREP bytes as a column with a data string, a nullable length, a width and a
    /// type tag; unlike the nullable widths of the float arrays, Width here is a plain int, so it
    /// is always written as a number.
    /// </summary>
    public class BrepClass
    {
        /// <summary>
        /// "data" stays in the output even when options would skip nulls or defaults.
        /// </summary>
        [JsonInclude][JsonPropertyName("data")][JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        public required string Data;

        [JsonInclude][JsonPropertyName("length")]
        public required long? Length;

        /// <summary>
        /// The constructor does not compare width with WidthValue or dataType with DataTypeValue,
        /// so building with width 4 serializes "width": 4 unchanged.
        /// </summary>
        public static readonly int WidthValue = 1;

        [JsonInclude][JsonPropertyName("width")]
        public required int Width;

        public static readonly string DataTypeValue = "uint8";

        [JsonInclude][JsonPropertyName("data_type")]
        public required string DataType;

        [SetsRequiredMembers] public BrepClass(string data, long? length, int width, string dataType)
        {
            this.Data = data;
            this.Length = length;
            this.Width = width;
            this.DataType = dataType;
        }
    }
}
