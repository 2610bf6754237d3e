using System;

namespace BranoTro.Evo.ConnectorRestLib.Interfaces
{
    /// <summary>
    /// Common interface for all schemas: blobs and any GSJ structure
    /// </summary>
    public interface ISchema
    {
        /// <summary>
        /// Static abstract members let generic code read a schema's ID, version and name from the
        /// type itself, without an instance.
        /// </summary>
        static abstract string SchemaID { get; }

        static abstract Version SchemaVersion { get; }

        static abstract string SchemaName { get; }
    }
}
