using System;

namespace BranoTro.Evo.ConnectorRestLib
{
    /// <summary>
    /// Each implementation converts from exactly one source schema to one target schema. Both are
    /// fixed per type through static members.
    /// </summary>
    internal interface IUpgradeConverter
    {
        static abstract string SchemaID { get; }
        static abstract string TargetID { get; }

        /// <summary>
        /// Given a schema with a presumed SchemaID and the appropriate binary blobs, upgrades it to the desired target.
        /// </summary>
        /// <param name="json">Schema JSON to upgrade</param>
        /// <param name="bin">Binary blobs referenced by the schema</param>
        /// <returns>An upgraded schema with TargetID as its schema</returns>
        static abstract string Convert(string json, BinaryBlobs bin);
    }
}
