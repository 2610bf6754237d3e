/*
 * Keeps binary payloads in temporary files that delete themselves, keyed by the uppercase hex
 * SHA-256 of their content, and moves them to and from blob storage. Add writes records as Parquet
 * and AddBytesData writes raw bytes. Either way the stream is hashed and stored in one shared map,
 * and callers pass that hash to Get and GetBytesData. Upload asks the Goose client for upload URLs
 * for every key in the map, uploads the blobs not reported as existing, then clears the map.
 * Download fills the same map from download URLs and skips hashes it already holds. Clearing or
 * disposing closes each stream, which deletes its file.
 */
using Azure.Storage.Blobs;
using BranoTro.Evo.Utilities.Extensions;
using BranoTro.Evo.ConnectorRestLib.Goose.V1;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity;

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Security.Cryptography;

namespace BranoTro.Evo.ConnectorRestLib;

public sealed class BinaryBlobs : IDisposable
{
    /// <summary>
    /// Each stream in the map belongs to this object, and Clear disposes it. Each key is the
    /// content hash, 64 hex characters long.
    /// </summary>
    private Dictionary<string, Stream> _hashToStreamMap = [];

    /// <summary>
    /// Disposes the streams and drops the map entries, so the temporary files are removed.
    /// </summary>
    public void Clear()
    {
        foreach (var hashWithStream in _hashToStreamMap)
        {
            hashWithStream.Value.Dispose();
        }
        _hashToStreamMap.Clear();
    }

    private static string ComputeHash(Stream file)
    {
        // SHA256 is not thread-safe, it does not affect our use case
        using var hashMaker = SHA256.Create();
        // Hashing reads from the current position to the end, so the stream is rewound first;
        // afterwards it is left at its end.
        file.Position = 0;
        byte[] hash = hashMaker.ComputeHash(file);
        // The 32 hash bytes become a 64-character uppercase hex string.
        return Convert.ToHexString(hash);
    }

    private static Stream CreateAndOpenTempFile()
    {
        var tempDir = Path.GetTempPath();
        const int MAX_ATTEMPTS = 10;

        // CreateNew throws IOException when the random name already exists, so up to ten fresh
        // names are tried before giving up.
        for (int attempt = 0; attempt < MAX_ATTEMPTS; attempt++)
        {
            string tempPath = Path.Combine(tempDir, Path.GetRandomFileName());
            try
            {
                // FileShare.None keeps other handles out, and DeleteOnClose ties the file's
                // lifetime to this stream.
                return new FileStream(
                    tempPath,
                    FileMode.CreateNew,
                    FileAccess.ReadWrite,
                    FileShare.None,
                    bufferSize: 4096,
                    FileOptions.DeleteOnClose
                );
            }
            catch (IOException)
            {
                // File already exists, try again
                continue;
            }
        }
        throw new IOException($"Failed to create a unique temp file after {MAX_ATTEMPTS} attempts.");
    }

    private string AddToHashToStreamMap(Stream file)
    {
        string hash = ComputeHash(file);
        // This assigns through the indexer, so content identical to an earlier blob lands on the
        // same key and replaces that entry instead of throwing.
        _hashToStreamMap[hash] = file;
        return hash;
    }

    /// <returns>Returns hash name.</returns>
    public async Task<string> Add<T>(IEnumerable<T> data)
    {
        Stream fileStream = CreateAndOpenTempFile();
        await BinaryBlobsSerializationUtils.SerializeAsync(data, fileStream);
        // The hash is taken after serialization finishes, so it covers the full written content.
        return AddToHashToStreamMap(fileStream);
    }

    /// <returns>Returns hash name and length of the data.</returns>
    public (string, long) AddBytesData(byte[] data)
    {
        var fileStream = CreateAndOpenTempFile();
        using (var writer = new StreamWriter(fileStream, leaveOpen: true))
        {
            // The bytes go straight to the underlying file stream; leaveOpen stops the writer's
            // disposal from closing the file that the map now holds.
            writer.BaseStream.Write(data, 0, data.Length);  // No encoding needed for raw bytes
            // Length is read after hashing, which does not change it, so for a new file it equals
            // data.Length.
            return (AddToHashToStreamMap(fileStream), fileStream.Length);
        }
    }

    public async Task<IEnumerable<T>> Get<T>(string hash) where T: struct
    {
        // An unknown hash throws KeyNotFoundException from the dictionary indexer.
        return await BinaryBlobsSerializationUtils.DeserializeAsync<T>(_hashToStreamMap[hash]);
    }

    public async Task<IEnumerable<(T1, T2)>> Get<T1, T2>(string hash) where T1 : struct where T2 : struct
    {
        return await BinaryBlobsSerializationUtils.DeserializeAsync<T1, T2>(_hashToStreamMap[hash]);
    }

    public async Task<IEnumerable<(T1, T2, T3)>> Get<T1, T2, T3>(string hash) where T1 : struct where T2 : struct where T3 : struct
    {
        return await BinaryBlobsSerializationUtils.DeserializeAsync<T1, T2, T3>(_hashToStreamMap[hash]);
    }

    public byte[] GetBytesData(string hash)
    {
        var stream = _hashToStreamMap[hash];
        // Rewinding makes the whole blob readable no matter where hashing or earlier reads left
        // the position.
        stream.Position = 0;
        // A null from ToByteArray becomes an empty array.
        return stream.ToByteArray() ?? Array.Empty<byte>();
    }

    public async Task<GooseError?> Upload(GooseClient gooseClient, IOAuthTokenManager tokenManager, Guid instanceId, Guid workspaceId, Uri host)
    {
        // Every key currently in the map is offered, including blobs that arrived through
        // Download.
        var result = await gooseClient.GetUploadUrlsAsync(tokenManager, host, instanceId, workspaceId, _hashToStreamMap.Keys);
        if (result.IsErr())
        {
            // On error the map and its files are kept, so the caller can upload them again.
            return result.AsErr().Value;
        }

        var response = result.AsOk().Value;
        
        await UploadFilesAsync(response);
        // Clear runs only after all uploads finish; if any upload throws, it is not reached and
        // the files remain.
        Clear();
        return null;
    }

    private async Task UploadFilesAsync(List<DataUploadUrl> uploadUrls)
    {
        var tasks = new List<Task>();

        foreach (var uploadUrl in uploadUrls)
        {
            // All uploads start before any is awaited, so they run at the same time.
            var task = UploadFileAsync(uploadUrl);
            tasks.Add(task);
        }

        await Task.WhenAll(tasks);
    }

    private async Task UploadFileAsync(DataUploadUrl uploadUrl)
    {
        if (uploadUrl == null)
        {
            return;
        }

        // Blobs that the service reports as already stored are skipped.
        if (uploadUrl.Exists == true)
            return;

        // The URL's Name must be one of the map's hash keys, or the indexer throws
        // KeyNotFoundException.
        string hash = uploadUrl.Name;
        var fileStream = _hashToStreamMap[hash];
        var blobClient = new BlobClient(new Uri(uploadUrl.UploadUrl));
        // Rewinding is needed because hashing left the stream at its end.
        fileStream.Position = 0;
        await blobClient.UploadAsync(fileStream);
    }

    public async Task Download(DataDownloadUrl[] dataDownloadUrls)
    {
        // create list of download tasks
        var tasks = new List<Task>();
        var pending = new List<(string, Stream, Task)>();

        foreach (var downloadUrl in dataDownloadUrls)
        {
            string hash = downloadUrl.GetHash();
            // Because this check comes before Add, a hash repeated within the same array is
            // downloaded only once.
            if (_hashToStreamMap.ContainsKey(hash) == false)
            {
                var fileStream = CreateAndOpenTempFile();
                // The stream enters the map before its download completes, and is removed again
                // if the download fails.
                _hashToStreamMap.Add(hash, fileStream);
                var task = DownloadAsync(downloadUrl.Url, fileStream);
                tasks.Add(task);
                pending.Add((hash, fileStream, task));
            }
        }

        try
        {
            // If any download fails, WhenAll throws once all of them have finished; the finally
            // block does its cleanup and the exception then reaches the caller.
            await Task.WhenAll(tasks);
        }
        finally
        {
            foreach (var (pendingHash, pendingStream, pendingTask) in pending)
            {
                // Downloads that succeeded stay in the map even when others failed.
                if (!pendingTask.IsCompletedSuccessfully)
                {
                    _hashToStreamMap.Remove(pendingHash);
                    pendingStream.Dispose();
                }
            }
        }
    }

    private static async Task DownloadAsync(string downloadUrl, Stream fileStream)
    {
        var blobClient = new BlobClient(new Uri(downloadUrl));
        // The download writes into the new file starting from position zero.
        fileStream.Position = 0;
        await blobClient.DownloadToAsync(fileStream);
    }

    public void Dispose()
    {
        Clear();
    }
}
