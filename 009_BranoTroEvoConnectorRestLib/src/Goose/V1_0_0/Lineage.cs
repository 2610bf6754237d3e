using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0;

/// <summary>
/// Typed model of the lineage component: a self link plus a list of run events.
/// </summary>
public class Lineage : ISchema
{
    public static string SchemaID => "/components/lineage/1.0.0/lineage.schema.json";
    public static Version SchemaVersion => new Version("1.0.0");
    public static string SchemaName => "lineage";

    /// <summary>
    /// Empty schema object. </summary>
    [SetsRequiredMembers]
    public Lineage(
        string selfLink,
        RunEventClass[] events
        )
    {
        SelfLink = selfLink;
        // Events is stored as given, so an empty array yields an empty "events" list.
        Events = events;
    }

    [JsonInclude]
    [JsonPropertyName("self_link")]
    public required string SelfLink;

    [JsonInclude]
    [JsonPropertyName("events")]
    public required RunEventClass[] Events;

    /// <summary>
    /// One run event, tying a run and a job to the datasets read and written.
    /// </summary>
    public class RunEventClass
    {

        /// <summary>
        /// Empty schema object. </summary>
        [SetsRequiredMembers]
        public RunEventClass(
            string eventTime,
            string producer,
            string schemaURL,
            string eventType,
            RunClass run,
            JobClass job,
            InputDatasetClass[] inputs,
            OutputDatasetClass[] outputs
            )
        {
            // Event time, type and schema URL are plain strings, so their format is not checked
            // here.
            EventTime = eventTime;
            Producer = producer;
            SchemaURL = schemaURL;
            EventType = eventType;
            Run = run;
            Job = job;
            // Inputs and outputs use separate dataset types because each has its own facet block.
            Inputs = inputs;
            Outputs = outputs;
        }

        [JsonInclude]
        [JsonPropertyName("eventTime")]
        public required string EventTime;

        [JsonInclude]
        [JsonPropertyName("producer")]
        public required string Producer;

        [JsonInclude]
        [JsonPropertyName("schemaURL")]
        public required string SchemaURL;

        [JsonInclude]
        [JsonPropertyName("eventType")]
        public required string EventType;

        /// <summary>
        /// Serialized under "run" and carries the run id and its facets.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("run")]
        public required RunClass Run;

        [JsonInclude]
        [JsonPropertyName("job")]
        public required JobClass Job;

        [JsonInclude]
        [JsonPropertyName("inputs")]
        public required InputDatasetClass[] Inputs;

        [JsonInclude]
        [JsonPropertyName("outputs")]
        public required OutputDatasetClass[] Outputs;


    }

    /// <summary>
    /// Identifies one run by its id, with free-form facets.
    /// </summary>
    public class RunClass
    {

        /// <summary>
        /// Empty schema object. </summary>
        [SetsRequiredMembers]
        public RunClass(
            string runId,
            FacetsClass facets
            )
        {
            RunId = runId;
            Facets = facets;
        }

        [JsonInclude]
        [JsonPropertyName("runId")]
        public required string RunId;

        [JsonInclude]
        [JsonPropertyName("facets")]
        public required FacetsClass Facets;

        /// <summary>
        /// Each facets class keeps every JSON property under Data through JsonExtensionData, so
        /// unknown facets survive a read and write round trip.
        /// </summary>
        public class FacetsClass
        {
            /// <summary>
            /// Additional facet data.  Facets are aspects of an event or entity.  They can be
            /// Common Base facets, or they can be conveyed in the extended data.
            /// </summary>
            [JsonInclude]
            [JsonExtensionData]
            public Dictionary<string, object?> Data = [];
        }

    }

    /// <summary>
    /// Job identity is namespace plus name.
    /// </summary>
    public class JobClass
    {

        /// <summary>
        /// Empty schema object. </summary>
        [SetsRequiredMembers]
        public JobClass(
            string @namespace,
            string name,
            FacetsClass facets
            )
        {
            Namespace = @namespace;
            Name = name;
            Facets = facets;
        }

        [JsonInclude]
        [JsonPropertyName("namespace")]
        public required string Namespace;

        [JsonInclude]
        [JsonPropertyName("name")]
        public required string Name;

        [JsonInclude]
        [JsonPropertyName("facets")]
        public required FacetsClass Facets;

        public class FacetsClass
        {
            /// <summary>
            /// Additional facet data.  Facets are aspects of an event or entity.  They can be
            /// Common Base facets, or they can be conveyed in the extended data.
            /// </summary>
            [JsonInclude]
            [JsonExtensionData]
            public Dictionary<string, object?> Data = [];
        }

    }

    /// <summary>
    /// A dataset read by the run, with general facets and input-specific facets kept apart.
    /// </summary>
    public class InputDatasetClass
    {

        /// <summary>
        /// Empty schema object. </summary>
        [SetsRequiredMembers]
        public InputDatasetClass(
            string @namespace,
            string name,
            FacetsClass facets,
            InputFacetsClass inputFacets
            )
        {
            Namespace = @namespace;
            Name = name;
            Facets = facets;
            InputFacets = inputFacets;
        }

        [JsonInclude]
        [JsonPropertyName("namespace")]
        public required string Namespace;

        [JsonInclude]
        [JsonPropertyName("name")]
        public required string Name;

        [JsonInclude]
        [JsonPropertyName("facets")]
        public required FacetsClass Facets;

        /// <summary>
        /// Serialized under "inputFacets", apart from the general "facets" block.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("inputFacets")]
        public required InputFacetsClass InputFacets;

        public class FacetsClass
        {
            /// <summary>
            /// Additional facet data.  Facets are aspects of an event or entity.  They can be
            /// Common Base facets, or they can be conveyed in the extended data.
            /// </summary>
            [JsonInclude]
            [JsonExtensionData]
            public Dictionary<string, object?> Data = [];
        }

        public class InputFacetsClass
        {
            /// <summary>
            /// Additional facet data.  Facets are aspects of an event or entity.  They can be
            /// Common Base facets, or they can be conveyed in the extended data.
            /// </summary>
            [JsonInclude]
            [JsonExtensionData]
            public Dictionary<string, object?> Data = [];
        }

    }

    /// <summary>
    /// A dataset written by the run, with general facets and output-specific facets kept apart.
    /// </summary>
    public class OutputDatasetClass
    {

        /// <summary>
        /// Empty schema object. </summary>
        [SetsRequiredMembers]
        public OutputDatasetClass(
            string @namespace,
            string name,
            FacetsClass facets,
            OutputFacetsClass outputFacets
            )
        {
            Namespace = @namespace;
            Name = name;
            Facets = facets;
            OutputFacets = outputFacets;
        }

        [JsonInclude]
        [JsonPropertyName("namespace")]
        public required string Namespace;

        [JsonInclude]
        [JsonPropertyName("name")]
        public required string Name;

        [JsonInclude]
        [JsonPropertyName("facets")]
        public required FacetsClass Facets;

        /// <summary>
        /// Serialized under "outputFacets", apart from the general "facets" block.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("outputFacets")]
        public required OutputFacetsClass OutputFacets;

        public class FacetsClass
        {
            /// <summary>
            /// Additional facet data.  Facets are aspects of an event or entity.  They can be
            /// Common Base facets, or they can be conveyed in the extended data.
            /// </summary>
            [JsonInclude]
            [JsonExtensionData]
            public Dictionary<string, object?> Data = [];
        }

        public class OutputFacetsClass
        {
            /// <summary>
            /// Additional facet data.  Facets are aspects of an event or entity.  They can be
            /// Common Base facets, or they can be conveyed in the extended data.
            /// </summary>
            [JsonInclude]
            [JsonExtensionData]
            public Dictionary<string, object?> Data = [];
        }

    }

    /// <summary>
    /// General dataset shape with no input or output facets; no event field in this file uses it.
    /// </summary>
    public class DatasetClass
    {

        /// <summary>
        /// Empty schema object. </summary>
        [SetsRequiredMembers]
        public DatasetClass(
            string @namespace,
            string name,
            FacetsClass facets
            )
        {
            Namespace = @namespace;
            Name = name;
            Facets = facets;
        }

        [JsonInclude]
        [JsonPropertyName("namespace")]
        public required string Namespace;

        [JsonInclude]
        [JsonPropertyName("name")]
        public required string Name;

        [JsonInclude]
        [JsonPropertyName("facets")]
        public required FacetsClass Facets;

        public class FacetsClass
        {
            /// <summary>
            /// Additional facet data.  Facets are aspects of an event or entity.  They can be
            /// Common Base facets, or they can be conveyed in the extended data.
            /// </summary>
            [JsonInclude]
            [JsonExtensionData]
            public Dictionary<string, object?> Data = [];
        }

    }

}
