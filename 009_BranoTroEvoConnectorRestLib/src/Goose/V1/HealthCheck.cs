/*
 * Models the service health response. HealthCheck extends the shared Common.V1.HealthCheck,
 * passing version and status to its base constructor. It adds a Dependencies object holding three
 * status strings read from data_storage, version_storage and mongo_object_storage.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1
{
    /// <summary>
    /// Describes an operational status of the sevice
    /// </summary>
    public class Dependencies
    {
        /// <summary>
        /// All three fields are required, so JSON missing any of them fails to deserialize; this
        /// constructor sets them all for instances built in code.
        /// </summary>
        [SetsRequiredMembers]
        public Dependencies(string dataStorage, string versionStorage, string mongoObjectStorage)
        {
            DataStorage = dataStorage;
            VersionStorage = versionStorage;
            MongoObjectStorage = mongoObjectStorage;
        }

        [JsonInclude]
        [JsonPropertyName("data_storage")]
        public required string DataStorage;

        [JsonInclude]
        [JsonPropertyName("version_storage")]
        public required string VersionStorage;

        [JsonInclude]
        [JsonPropertyName("mongo_object_storage")]
        public required string MongoObjectStorage;
    }

    /// <summary>
    /// Describes an operational status of the sevice
    /// </summary>
    public class HealthCheck : Common.V1.HealthCheck
    {
        /// <summary>
        /// Version and status go to the base class; only dependencies is set here.
        /// </summary>
        [SetsRequiredMembers]
        public HealthCheck(string version, string status, Dependencies dependencies) : base(version, status)
        {
            Dependencies = dependencies;
        }

        [JsonInclude]
        [JsonPropertyName("dependencies")]
        public required Dependencies Dependencies;
    }
}
