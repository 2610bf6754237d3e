/*
 * Builds relative URLs for the v2 identity token and discovery endpoints and defines the models a
 * discovery response is deserialized into. The models use public fields marked JsonInclude, with
 * snake_case names given by JsonPropertyName. Each model has a constructor marked
 * SetsRequiredMembers, so code can build it positionally even though its fields are required.
 * Discovery gathers hubs, organizations (as Instance), services and service-access entries. Each
 * ServiceAccess lists service codes under a hub code and an organization id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using System.Linq;

namespace BranoTro.Evo.ConnectorRestLib.EvoIdentity.V2
{
    /// <summary>
    /// These endpoints are used to retrieve information in the context of organizations (hubs, services, ...).
    /// </summary>
    public class EntitlementsEndpoints
    {
        /// <summary>
        /// There is no leading slash, so the built URLs stay relative and resolve against the path
        /// of a base address.
        /// </summary>
        private static readonly string _apiV2 = "evo/identity/v2/";

        /// <summary>
        /// Endpoint to obtain an access token to access the Evo service specified for the given organization.
        /// </summary>
        public static string EvoServiceAccessTokenRelativeUrl(string service, string hub, string instanceId)
        {
            // For example, service "x", hub "eu" and instanceId "abc" give
            // "evo/identity/v2/token?service=x&hub=eu&org_id=abc"; the values are inserted as
            // given.
            return $"{_apiV2}token?service={service}&hub={hub}&org_id={instanceId}";
        }

        /// <summary>
        /// Endpoint to retrieve the available information for the user's applications and then choose the correct hub to retrieve an access token
        /// </summary>
        public static string EvoInstanceDiscoveryRelativeUrl(string service)
        {
            // For example, service "x" gives "evo/identity/v2/discovery?service=x".
            return $"{_apiV2}discovery?service={service}";
        }

        public EntitlementsEndpoints() { }
    }

    #region Identity v2 Models
    public class Hub
    {
        /// <summary>
        /// System.Text.Json skips public fields unless they are marked JsonInclude or field
        /// inclusion is enabled, so every model field carries this attribute.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("code")]
        public required string Code;

        [JsonInclude]
        [JsonPropertyName("display_name")]
        public required string DisplayName;

        [JsonInclude]
        [JsonPropertyName("url")]
        public required Uri Url;

        /// <summary>
        /// This attribute tells the compiler that the constructor assigns every required field, so
        /// callers need no object initializer.
        /// </summary>
        [SetsRequiredMembers]
        public Hub(string code, string displayName, Uri url)
        {
            Code = code;
            DisplayName = displayName;
            Url = url;
        }
    }

    public class Instance
    {
        /// <summary>
        /// The JSON key "id" binds to Uuid, and its value must parse as a Guid.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("id")]
        public required Guid Uuid;

        [JsonInclude]
        [JsonPropertyName("display_name")]
        public required string DisplayName;

        [SetsRequiredMembers]
        public Instance(Guid uuid, string displayName)
        {
            Uuid = uuid;
            DisplayName = displayName;
        }
    }

    public class Service
    {
        [JsonInclude]
        [JsonPropertyName("code")]
        public required string Code;

        [JsonInclude]
        [JsonPropertyName("display_name")]
        public required string DisplayName;

        [SetsRequiredMembers]
        public Service(string code, string displayName)
        {
            Code = code;
            DisplayName = displayName;
        }
    }

    public class ServiceAccess
    {
        [JsonInclude]
        [JsonPropertyName("hub_code")]
        public required string HubCode;

        /// <summary>
        /// The JSON key uses the same name, org_id, as the query parameter in
        /// EvoServiceAccessTokenRelativeUrl.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("org_id")]
        public required Guid InstanceId;

        [JsonInclude]
        [JsonPropertyName("services")]
        public required List<string> ServiceCodes;

        [SetsRequiredMembers]
        public ServiceAccess(string hubCode, Guid instanceId, List<string> serviceCodes)
        {
            HubCode = hubCode;
            InstanceId = instanceId;
            ServiceCodes = serviceCodes;
        }
    }

    public class Discovery
    {
        [JsonInclude]
        [JsonPropertyName("hubs")]
        public required List<Hub> Hubs;

        /// <summary>
        /// The JSON key "organizations" maps to Instance objects.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("organizations")]
        public required List<Instance> Instances;

        [JsonInclude]
        [JsonPropertyName("services")]
        public required List<Service> Services;

        [JsonInclude]
        [JsonPropertyName("service_access")]
        public required List<ServiceAccess> ServiceAccesses;

        [SetsRequiredMembers]
        public Discovery(List<Hub> hubs, List<Instance> instances, List<Service> services, List<ServiceAccess> serviceAccesses)
        {
            Hubs = hubs;
            Instances = instances;
            Services = services;
            ServiceAccesses = serviceAccesses;
        }

        /// <summary>
        /// Whether none of the properties contains an instance
        /// </summary>
        public bool IsEmpty()
        {
            // Any() throws on a null list, so all four lists must be set. The result is true only
            // when every list is empty; for example, one hub and nothing else gives false.
            return !Hubs.Any()
                && !Services.Any()
                && !Instances.Any()
                && !ServiceAccesses.Any();
        }
    }
    #endregion
}
