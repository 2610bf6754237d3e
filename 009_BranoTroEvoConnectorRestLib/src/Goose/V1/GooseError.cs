/*
 * Formats Goose V1 service errors as exceptions, with nested subtypes for conflict and
 * invalid-object errors. Each ToString override appends its own fields to the parent's text, so a
 * subtype's message starts with the inherited kind, status code, title and detail.
 */
using System.Linq;
using BranoTro.Evo.ConnectorRestLib.Common;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1
{
    public class GooseError : ServiceErrorException<GooseError>
    {
        public string Title { get; set; } = string.Empty;

        public override string ToString() => $"V1.{nameof(GooseError)}:\r\n    Error Type: {Kind}\r\n    Http Status Code: {StatusCode}\r\n\r\n    {Title}\r\n    Detail: {Detail}";

        public class ConflictGooseError : GooseError
        {
            public string ExistingId { get; set; } = string.Empty;
            public string ObjectPath { get; set; } = string.Empty;

            /// <summary>
            /// The "null" fallback only appears if a caller assigns null, since both properties
            /// default to empty strings.
            /// </summary>
            public override string ToString() => $"{base.ToString()}\r\n\r\nExisting Id: {ExistingId ?? "null"}\r\nObject Path: {ObjectPath ?? "null"}";
        }

        public class InvalidObjectGooseError : GooseError
        {
            public string JsonPath { get; set; } = string.Empty;

            public object[]? SchemaPath { get; set; }

            public override string ToString()
            {
                // Joins schema path segments with spaces, so ["properties", 3] prints as
                // "properties 3". A missing array prints "empty" rather than "null".
                string? schemaPath = SchemaPath is not null ? string.Join(' ', SchemaPath.Select(x => x.ToString()).ToArray()) : "empty";
                return $"{base.ToString()}\r\n\r\nInvalid Object\r\n\r\nJson Path: {JsonPath ?? "null"}\r\nSchema Path: {schemaPath ?? "null"}";
            }
        }
    }
}
