/*
 * Base for converters that share one BinaryBlobs store: subclasses record blob data while
 * converting, and UploadBlobsAsync later pushes the collected blobs and turns a returned error
 * into an exception.
 */
using BranoTro.Evo.ConnectorRestLib;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity;
using BranoTro.Evo.ConnectorRestLib.Goose.V1;

namespace BranoTro.Evo.Connector.Converters
{
    public class AsyncConverter
    {
        public BinaryBlobs BinaryBlobs { get; set; }

        public AsyncConverter(BinaryBlobs binaryBlobs)
        {
            BinaryBlobs = binaryBlobs;
        }

        public async Task UploadBlobsAsync(
            GooseClient gooseClient,
            OAuthTokenManager tokenManager,
            Guid instanceId,
            Guid workspaceId,
            Uri host
        )
        {
            GooseError? possibleError = await BinaryBlobs.Upload(
                gooseClient,
                tokenManager,
                instanceId,
                workspaceId,
                host
            );

            // A null result means the upload succeeded. A GooseError becomes an Exception whose
            // message is the numeric status and the detail, so status 404 with detail "missing"
            // gives "404: missing".
            if (possibleError is GooseError error)
            {
                throw new Exception(
                    $"{(int)error.StatusCode}: {error.Detail}"
                );
            }
        }
    }
}
