using BranoTro.Evo.ConnectorRestLib.Interfaces;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1
{
    /// <summary>
    /// Object containing the author's details
    /// </summary>
    public class Author
    {
        /// <summary>
        /// SetsRequiredMembers lets this constructor satisfy the required fields, so callers need
        /// no object initializer; the serializer still fills the fields directly because they carry
        /// JsonInclude.
        /// </summary>
        [SetsRequiredMembers]
        public Author(string email, string id, string name)
        {
            // Values are stored as given; nothing here checks email format or that the id is a
            // UUID.
            Email = email;
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Email address associated with the object.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("email")]
        public required string Email;

        /// <summary>
        /// User UUID
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("id")]
        public required string Id;

        /// <summary>
        /// Full name of user.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("name")]
        public required string Name;

    }
}
