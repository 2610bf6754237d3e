/*
 * Wraps calls to a REST object service: a health check, listing workspace contents, requesting and
 * using upload URLs, creating and fetching objects, and looking up the latest version ids. The
 * public methods build a request from hostUrl plus a relative path from Endpoints and send it.
 * Most of them send through the supplied token manager, while the health check and the raw upload
 * go out through the HTTP client directly. Each outcome is folded into a Result that carries
 * either a parsed model or a GooseError. A non-success status goes through DeserializeError and
 * then MakeGooseErrorFromResponse, and a caught exception goes through ServiceErrorException. The
 * constructor sets the timeout and user agent on the shared client, and the environment supplies
 * the chunk size and the thread count for the parallel upload-URL requests.
 */
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using BranoTro.Evo.ConnectorRestLib.Common;
using BranoTro.Evo.ConnectorRestLib.Common.V1;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1
{
	/// <summary>
	/// Holds no per-call state beyond its three injected dependencies, so concurrent calls share
	/// only the HTTP client configured in the constructor.
	/// </summary>
	public class GooseClient
	{
		private readonly ILogger<GooseClient> _logger;
		private readonly IEvoHttpClient _httpClient;
		private readonly EvoEnvironment _environment;

		public GooseClient(ILogger<GooseClient> logger, IEvoHttpClient httpClient, EvoEnvironment environment)
		{
			_logger = logger;
			_httpClient = httpClient;

			// The timeout is changed only when the environment sets one; otherwise the client
			// keeps whatever timeout it already had. For example, a value of 30 gives a 30 second
			// timeout. The change is made on the injected client, so every other user of that same
			// client sees it too.
			if (environment.GooseHttpRequestTimeoutSec != null)
			{
				_httpClient.SetTimeout(TimeSpan.FromSeconds((double)environment.GooseHttpRequestTimeoutSec));
			}
			
			_environment = environment;
			
			// Clears the user agent before adding the environment's value, so the client does not
			// carry an earlier agent alongside this one.
			_httpClient.ClearUserAgent();
			_httpClient.AddUserAgent(_environment.UserAgent);
		}

		public async Task<Result<HealthCheck, GooseError>> HealthCheckAsync(Uri hostUrl, List<KeyValuePair<string, object>>? queryParameters = null)
		{
			_logger.LogInformation("HealthCheckAsync Started");

			// The request is built outside the try block, so an exception from Endpoints or from
			// the Uri constructor reaches the caller instead of becoming a GooseError.
			var request = new HttpRequestMessage
			{
				Method = HttpMethod.Get,
				RequestUri = new Uri(hostUrl, Endpoints.HealthCheckRelativeUrl(queryParameters))
			};

			try
			{
				_logger.LogInformation($"HealthCheckAsync Request URL: {request.RequestUri}");

				(Result<HealthCheck, ErrorResponse> parsedResult, HttpStatusCode statusCode) = await HealthCheckRequest.SendAsync(_httpClient, request, GooseSourceGenerationContext.Default.HealthCheck, GooseSourceGenerationContext.Default.ErrorResponse);
				_logger.LogInformation($"HealthCheckAsync Response Code: {(int)statusCode} - {statusCode}");

				// HealthCheckRequest has already parsed the body into either a HealthCheck or an
				// ErrorResponse. Only the error branch needs the status code in order to map it to
				// a GooseError kind.
				if (parsedResult.IsOk())
				{
					return new Result<HealthCheck, GooseError>.Ok(parsedResult.AsOk().Value);
				}
				else
				{
					return MakeGooseErrorFromResponse<HealthCheck>(parsedResult.AsErr().Value, statusCode);
				}
			}
			catch (Exception exception)
			{
				// A thrown exception, such as a timeout or a failed connection, is turned into an
				// Err result here rather than propagated to the caller.
				return ServiceErrorException<GooseError>.Make<HealthCheck>(exception);
			}
		}

		public async Task<Result<ListObjectsResponse, GooseError>> ContentListingAsync(IOAuthTokenManager tokenManager, Uri hostUrl, Guid instanceId, Guid workspaceId, List<KeyValuePair<string, object>>? queryParameters = null)
		{
			_logger.LogInformation("ContentListingAsync Started");
			
			// Guid.ToString() uses the default hyphenated format, for example
			// 00000000-0000-0000-0000-000000000000, so both ids appear in the path in that form.
			var relativeUrl = Endpoints.ListPathContentsRelativeUrl(instanceId.ToString(), workspaceId.ToString(), queryParameters);
			var request = new HttpRequestMessage
			{
				Method = HttpMethod.Get,
				RequestUri = new Uri(hostUrl, relativeUrl)
			};

			_logger.LogInformation($"ContentListingAsync Request URL: {request.RequestUri}");

			try
			{
				// The token manager performs the send so the call carries authorisation. No
				// cancellation token is passed here.
				using var response = await tokenManager.SendAsync(_httpClient, request, _logger, null);
				_logger.LogInformation($"ContentListingAsync Response Code: {(int)response.StatusCode} - {response.StatusCode}");
				// ContentLength is null when the server gives no length, for example with a
				// chunked response, so the logged size can be empty.
				_logger.LogInformation($"ContentListingAsync Response Content Size: {response.Content.Headers.ContentLength} bytes");

				if (response.IsSuccessStatusCode)
				{
					// We have received a successful response from the Goose service!
					await using var content = await response.Content.ReadAsStreamAsync();
					using var json = await JsonDocument.ParseAsync(content);
					// The whole body is parsed into a JsonDocument first. The generated context
					// then maps the root element onto ListObjectsResponse.
					return new Result<ListObjectsResponse, GooseError>.Ok(Utilities.Deserialize(json.RootElement, GooseSourceGenerationContext.Default.ListObjectsResponse));
				}
				
				// The request has failed, we need to map the error from HTTP protocol to AppErrors
				return MakeGooseErrorFromResponse<ListObjectsResponse>(await DeserializeError<ListObjectsResponse>(response), response.StatusCode);
			}
			catch (Exception exception)
			{
				return ServiceErrorException<GooseError>.Make<ListObjectsResponse>(exception);
			}
		}

		/// <summary>
		/// Turns each id into an object with a single "name" key. For example, ["a","b"] becomes
		/// [{"name":"a"},{"name":"b"}], which is the body shape the upload-URL request sends.
		/// </summary>
		private static string ConvertIdsToJsonArray(string[] ids)
		{
			return JsonSerializer.Serialize(ids.Select(item => new Dictionary<string, string> { { "name", item } }).ToList());
		}

		/// <summary>
		/// Splits the ids into groups of at most maxIdsPerRequest. For example, 5 ids with a
		/// maximum of 2 give three bodies holding 2, 2 and 1 ids. The sequence is lazy and is only
		/// serialised when the parallel loop enumerates it. A maximum below 1 makes Chunk throw.
		/// </summary>
		private static IEnumerable<string> GetIdChunksAsJson(IEnumerable<string> ids, int maxIdsPerRequest)
		{
			return ids.Chunk(maxIdsPerRequest).Select(chunk => ConvertIdsToJsonArray(chunk));
		}

		public async Task<Result<List<DataUploadUrl>, GooseError>> GetUploadUrlsAsync(IOAuthTokenManager tokenManager, Uri hostUrl, Guid instanceId, Guid workspaceId, IEnumerable<string> ids)
		{
			// If no ids are passed, there are no chunks and no requests, and the method returns Ok
			// with an empty list.
			var fetchResults = await GetUploadUrlChunksAsync(tokenManager, hostUrl, instanceId, workspaceId, ids);
			// verify if a call failed
			var failedUrlChunk = fetchResults.FirstOrDefault(item => item.IsErr());
			// The chunk results come from a ConcurrentBag, so when several chunks fail, the error
			// returned is whichever the bag yields first, not the one for the earliest ids.
			if (failedUrlChunk != null)
			{
				// The failed item already has the same Result type, so it is returned as is. The
				// URLs from any chunks that succeeded are discarded.
				return failedUrlChunk;
			}
			
			// all fetch calls succeeded - merge results
			return new Result<List<DataUploadUrl>, GooseError>.Ok(
				(from urlChunkAsResult in fetchResults
				from urlChunk in urlChunkAsResult.AsOk().Value
				select urlChunk).ToList());
		}

		/// <summary>
		/// Each JSON chunk becomes its own PUT request. A failure in one chunk is kept as an Err
		/// entry and does not stop the others.
		/// </summary>
		private async Task<Result<List<DataUploadUrl>, GooseError>[]> GetUploadUrlChunksAsync(IOAuthTokenManager tokenManager, Uri hostUrl, Guid instanceId, Guid workspaceId, IEnumerable<string> ids)
		{
			var idsAsJson = GetIdChunksAsJson(ids, _environment.BinaryBlobs_RequestUploadUrls_MaxNumberPerRequest);
			// A ConcurrentBag is used because the loop body adds results from several threads at
			// once. The bag keeps no insertion order, so the merged URL list does not follow the
			// order of the input ids.
			var uploadUrlsResult = new ConcurrentBag<Result<List<DataUploadUrl>, GooseError>>();
			// The environment's thread count limits how many chunk requests run at once. A value
			// of -1 means no limit, and 0 makes ParallelOptions throw.
			await Parallel.ForEachAsync(idsAsJson, new ParallelOptions { MaxDegreeOfParallelism = _environment.GetUploadUrlsRequestThreadCount },
				async (idChunkAsJson, _) =>
				{
					// Passing a string selects the private single-chunk overload, not the public
					// one that takes the full id sequence.
					var fetchResult = await GetUploadUrlsAsync(tokenManager, hostUrl, instanceId, workspaceId, idChunkAsJson);
					uploadUrlsResult.Add(fetchResult);
				});
			return [.. uploadUrlsResult];
		}

		/// <summary>
		/// Gets upload URLs from the service JSON document
		/// </summary>
		private async Task<Result<List<DataUploadUrl>, GooseError>> GetUploadUrlsAsync(IOAuthTokenManager tokenManager, Uri hostUrl, Guid instanceId, Guid workspaceId, string idChunkAsJson)
		{
			// Sends one prepared JSON chunk and expects a JSON array back, with each element
			// holding one DataUploadUrl.
			_logger.LogInformation("GetUploadUrlsAsync Started");

			var relativeUrl = Endpoints.PutDataRelativeUrl(instanceId.ToString(), workspaceId.ToString());
			var request = new HttpRequestMessage
			{
				Method = HttpMethod.Put,
				RequestUri = new Uri(hostUrl, relativeUrl)
			};

			_logger.LogInformation($"GetUploadUrlsAsync Request URL: {request.RequestUri}");
			// The body is the array of name objects built by ConvertIdsToJsonArray, sent as UTF-8
			// JSON.
			request.Content = new StringContent(idChunkAsJson, Encoding.UTF8, "application/json");

			try
			{
				using var response = await tokenManager.SendAsync(_httpClient, request, _logger, null);
				_logger.LogInformation($"GetUploadUrlsAsync Response Code: {(int)response.StatusCode} - {response.StatusCode}");
				_logger.LogInformation($"GetUploadUrlsAsync Response Content Size: {response.Content.Headers.ContentLength} bytes");

				if (response.IsSuccessStatusCode)
				{
					await using var content = await response.Content.ReadAsStreamAsync();
					using var jsonDoc = await JsonDocument.ParseAsync(content);

					// We have received a successful response from the Goose service!
					return new Result<List<DataUploadUrl>, GooseError>.Ok(
						[.. jsonDoc.RootElement.EnumerateArray().Select(x => Utilities.Deserialize(x, GooseSourceGenerationContext.Default.DataUploadUrl))]);
				}

				// The request has failed, we need to map the error from HTTP protocol to AppErrors
				var error = await DeserializeError<List<DataUploadUrl>>(response);
				// The error body is read only on failure. A non-JSON error body leaves the
				// response null, and the error is then reported as the Other kind.
				return MakeGooseErrorFromResponse<List<DataUploadUrl>>(error, response.StatusCode);
			}
			catch (Exception exception)
			{
				return ServiceErrorException<GooseError>.Make<List<DataUploadUrl>>(exception);
			}
		}

		/// <summary>
		/// Sends the data straight to the given URL through the HTTP client, without the token
		/// manager. The URL itself must therefore carry whatever access it needs, as the URLs from
		/// GetUploadUrlsAsync do.
		/// </summary>
		public async Task<Result<string, GooseError>> UploadDataAsync(Uri url, string data, string blobType)
		{
			_logger.LogInformation("UploadDataAsync Started");

			var request = new HttpRequestMessage
			{
				Method = HttpMethod.Put,
				RequestUri = url
			};

			// GetLeftPart(UriPartial.Path) keeps the query string out of the log. Only the scheme,
			// host and path are written.
			_logger.LogInformation($"UploadDataAsync Request URL: {request.RequestUri?.GetLeftPart(UriPartial.Path)}");
			request.Content = new StringContent(data, Encoding.UTF8, "application/json");
			// x-ms-blob-type is the Azure Blob Storage header that tells a Put Blob request which
			// kind of blob to create, for example BlockBlob.
			request.Headers.Add("x-ms-blob-type", blobType);

			try
			{
				using var response = await _httpClient.SendAsync(request);
				_logger.LogInformation($"UploadDataAsync Response Code: {(int)response.StatusCode} - {response.StatusCode}");
				_logger.LogInformation($"UploadDataAsync Response Content Size: {response.Content.Headers.ContentLength} bytes");

				if (response.IsSuccessStatusCode)
				{
					// On success the Ok value is only a message with the status code, for example
					// "Success! Response: 201". No response body is read.
					return new Result<string, GooseError>.Ok($"Success! Response: {(int)response.StatusCode}");
				}
				
				// The request has failed, we need to map the error from HTTP protocol to AppErrors
				var error = await DeserializeError<string>(response);
				return MakeGooseErrorFromResponse<string>(error, response.StatusCode);
			}
			catch (Exception exception)
			{
				return ServiceErrorException<GooseError>.Make<string>(exception);
			}
		}

		public async Task<Result<PostObjectResponse, GooseError>> CreateObjectAsync(IOAuthTokenManager tokenManager, Uri hostUrl, Guid instanceId, Guid workspaceId, string objectPath, string objectRawJsonContent, CancellationToken? cancellationToken = null)
		{
			_logger.LogInformation("CreateObjectAsync Started");

			var relativeUrl = Endpoints.CreateObjectRelativeUrl(instanceId.ToString(), workspaceId.ToString(), objectPath);
			var request = new HttpRequestMessage
			{
				Method = HttpMethod.Post,
				RequestUri = new Uri(hostUrl, relativeUrl)
			};
			
			_logger.LogInformation($"CreateObjectAsync Request URL: {request.RequestUri}");
			
			// The object JSON is passed to DumpEvoObjectJson uncompressed, under a name built from
			// the object path, before it is gzipped for sending.
			Utilities.DumpEvoObjectJson(_environment, $"create_object_{objectPath}", objectRawJsonContent);
			
			// The JSON is sent gzip-compressed as UTF-8. The content type stays application/json
			// and the gzip content encoding tells the server to decompress the body before reading
			// it.
			request.Content = new ByteArrayContent(Utilities.CompressUtf8GZip(objectRawJsonContent));
			request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			request.Content.Headers.ContentEncoding.Add("gzip");

			try
			{
				// This call and GetObjectAsync are the only calls here that pass the caller's
				// cancellation token to the send.
				using var response = await tokenManager.SendAsync(_httpClient, request, _logger, cancellationToken);
				_logger.LogInformation($"CreateObjectAsync Response Code: {(int)response.StatusCode} - {response.StatusCode}");
				_logger.LogInformation($"CreateObjectAsync Response Content Size: {response.Content.Headers.ContentLength} bytes");

				if (response.IsSuccessStatusCode)
				{
					await using var content = await response.Content.ReadAsStreamAsync();
					using var jsonDoc = await JsonDocument.ParseAsync(content);

					// We have received a successful response from the Goose service!
					return new Result<PostObjectResponse, GooseError>.Ok(Utilities.Deserialize(jsonDoc.RootElement, GooseSourceGenerationContext.Default.PostObjectResponse));
				}
				
				// The request has failed, we need to map the error from HTTP protocol to AppErrors
				var error = await DeserializeError<string>(response);
				return MakeGooseErrorFromResponse<PostObjectResponse>(error, response.StatusCode);
			}
			catch (Exception exception)
			{
				return ServiceErrorException<GooseError>.Make<PostObjectResponse>(exception);
			}
		}

		public async Task<Result<GetObjectResponse, GooseError>> GetObjectAsync(IOAuthTokenManager tokenManager, Uri hostUrl, Guid instanceId, Guid workspaceId, string objectPath, List<KeyValuePair<string, object>>? queryParameters = null, CancellationToken? cancellationToken = null)
		{
			_logger.LogInformation("GetObjectAsync Started");
			
			var relativeUrl = Endpoints.GetObjectRelativeUrl(instanceId.ToString(), workspaceId.ToString(), objectPath, queryParameters);
			var request = new HttpRequestMessage
			{
				Method = HttpMethod.Get,
				RequestUri = new Uri(hostUrl, relativeUrl)
			};

			_logger.LogInformation($"GetObjectAsync Request URL: {request.RequestUri}");

			try
			{
				using var response = await tokenManager.SendAsync(_httpClient, request, _logger, cancellationToken);
				_logger.LogInformation($"GetObjectAsync Response Code: {(int)response.StatusCode} - {response.StatusCode}");
				_logger.LogInformation($"GetObjectAsync Response Content Size: {response.Content.Headers.ContentLength} bytes");

				if (response.IsSuccessStatusCode)
				{
					await using var content = await response.Content.ReadAsStreamAsync();
					using var jsonDoc = await JsonDocument.ParseAsync(content);
					// jsonElement is the same root element that is deserialised below. It is kept
					// only so its raw text can be dumped.
					var jsonElement = jsonDoc.RootElement;
					
					// We have received a successful response from the Goose service!
					var responseObject = Utilities.Deserialize(jsonDoc.RootElement, GooseSourceGenerationContext.Default.GetObjectResponse);
					// If deserialisation yields null, the null-conditional accesses leave the path
					// and version parts of the dump name empty. That null is then returned inside
					// the Ok result.
					Utilities.DumpEvoObjectJson(_environment, $"get_object_{responseObject?.ObjectPath}_ver_{responseObject?.VersionId}", jsonElement.ToString());
					return new Result<GetObjectResponse, GooseError>.Ok(responseObject);
				}


				// The request has failed, we need to map the error from HTTP protocol to AppErrors
				var error = await DeserializeError<GetObjectResponse>(response);
				return MakeGooseErrorFromResponse<GetObjectResponse>(error, response.StatusCode);
			}
			catch (Exception exception)
			{
				return ServiceErrorException<GooseError>.Make<GetObjectResponse>(exception);
			}
		}
		
		/// <summary>
		/// Sends the object ids as a JSON array in a PATCH body and expects an array with one
		/// LatestObjectVersionIdResponse per element.
		/// </summary>
		public async Task<Result<List<LatestObjectVersionIdResponse>, GooseError>> ListVersionIdsAsync(IOAuthTokenManager tokenManager, Uri hostUrl, Guid instanceId, Guid workspaceId, Guid[] objectIds)
		{
			_logger.LogInformation("ListVersionIdsAsync Started");
			
			var relativeUrl = Endpoints.ListVersionIdsRelativeUrl(instanceId.ToString(), workspaceId.ToString());
			var request = new HttpRequestMessage
			{
				Method = HttpMethod.Patch,
				RequestUri = new Uri(hostUrl, relativeUrl)
			};

			_logger.LogInformation($"ListVersionIdsAsync Request URL: {request.RequestUri}");
			
			// Utilities.Serialize turns the Guid array into the JSON body, for example
			// ["<guid>","<guid>"].
			request.Content = new StringContent(Utilities.Serialize(objectIds), Encoding.UTF8, "application/json");

			try
			{
				using var response = await tokenManager.SendAsync(_httpClient, request, _logger, null);
				_logger.LogInformation($"ListVersionIdsAsync Response Code: {(int)response.StatusCode} - {response.StatusCode}");
				_logger.LogInformation($"ListVersionIdsAsync Response Content Size: {response.Content.Headers.ContentLength} bytes");

				if (response.IsSuccessStatusCode)
				{
					await using var content = await response.Content.ReadAsStreamAsync();
					using var jsonDoc = await JsonDocument.ParseAsync(content);
					
					// We have received a successful response from the Goose service!
					return new Result<List<LatestObjectVersionIdResponse>, GooseError>.Ok(
						[.. jsonDoc.RootElement.EnumerateArray().Select(x => Utilities.Deserialize(x, GooseSourceGenerationContext.Default.LatestObjectVersionIdResponse))]);
				}


				// The request has failed, we need to map the error from HTTP protocol to AppErrors
				var error = await DeserializeError<List<LatestObjectVersionIdResponse>>(response);
				return MakeGooseErrorFromResponse<List<LatestObjectVersionIdResponse>>(error, response.StatusCode);
			}
			catch (Exception exception)
			{
				return ServiceErrorException<GooseError>.Make<List<LatestObjectVersionIdResponse>>(exception);
			}
		}



		/// <summary>
		/// Deserialize the error response from the http response message.
		/// </summary>
		/// <param name="httpResponse">The response from the server.</param>
		/// <returns>A <see cref="ErrorResponse"/> structure that describes the error or null in case no error.</returns>
		private static async Task<ErrorResponse?> DeserializeError<T>(HttpResponseMessage httpResponse)
		{
			// Returns null unless the media type is exactly "application/json". A body sent as
			// "application/problem+json" or as plain text therefore yields null.
			ErrorResponse? errorResponse = null;
			if (httpResponse.Content.Headers.ContentType?.MediaType == "application/json")
			{
				await using var content = await httpResponse.Content.ReadAsStreamAsync();
				// A JSON body that fails to parse throws here. The exception reaches the calling
				// method's catch block and becomes a ServiceErrorException result.
				using var jsonDoc = await JsonDocument.ParseAsync(content);
				errorResponse = Utilities.Deserialize(jsonDoc.RootElement, GooseSourceGenerationContext.Default.ErrorResponse);
			}
			return errorResponse;
		}

		/// <summary>
		/// Maps the HTTP status and the parsed error body to a GooseError kind. Title and Detail
		/// are copied from the body whenever one exists.
		/// </summary>
		private static Result<T, GooseError>.Err MakeGooseErrorFromResponse<T>(ErrorResponse? response, HttpStatusCode statusCode)
		{
			// Without a parsed body, the kind is Other and only the status is kept. This holds
			// even for 401 or 404, so callers must check StatusCode as well as Kind.
			if (response == null)
			{
				return new Result<T, GooseError>.Err(new GooseError
				{
					Kind = ServiceError.ErrorType.Other,
					StatusCode = statusCode
				});
			}
			
			switch (statusCode)
			{
				case HttpStatusCode.Unauthorized:
					return new Result<T, GooseError>.Err(new GooseError
					{
						Kind = ServiceError.ErrorType.Unauthorized,
						StatusCode = statusCode,
						Title = response.Title,
						Detail = response.Detail,
					});
					
				case HttpStatusCode.InternalServerError:
					return new Result<T, GooseError>.Err(new GooseError
					{
						Kind = ServiceError.ErrorType.ServerError,
						StatusCode = statusCode,
						Title = response.Title,
						Detail = response.Detail
					});

				case HttpStatusCode.BadGateway:
					return new Result<T, GooseError>.Err(new GooseError
					{
						Kind = ServiceError.ErrorType.BadGateway,
						StatusCode = statusCode,
						Title = response.Title,
						Detail = response.Detail
					});
					
				// A 400 response becomes InvalidObjectGooseError. It takes json_path as text from
				// the body's extension data and re-parses schema_path from its JSON text into an
				// object array.
				case HttpStatusCode.BadRequest:
					return new Result<T, GooseError>.Err(new GooseError.InvalidObjectGooseError
					{
						Kind = ServiceError.ErrorType.ValidationError,
						StatusCode = statusCode,
						Title = response.Title,
						Detail = response.Detail,
						JsonPath = response.Extension.TryGetValue("json_path", out var jsonPath) ? jsonPath.ToString() : null,
						SchemaPath = response.Extension.TryGetValue("schema_path", out var schemaPath) ? Utilities.Deserialize<object[]?>(schemaPath.ToString()) : null
					});
					
				// A 422 response shares the ValidationError kind with 400, but it is a plain
				// GooseError without the path fields.
				case HttpStatusCode.UnprocessableEntity:
					return new Result<T, GooseError>.Err(new GooseError
					{
						Kind = ServiceError.ErrorType.ValidationError,
						StatusCode = statusCode,
						Title = response.Title,
						Detail = response.Detail
					});
					
				case HttpStatusCode.NotFound:
					return new Result<T, GooseError>.Err(new GooseError
					{
						Kind = ServiceError.ErrorType.NotFound,
						StatusCode = statusCode,
						Title = response.Title,
						Detail = response.Detail
					});
					
				case HttpStatusCode.Forbidden:
					return new Result<T, GooseError>.Err(new GooseError
					{
						Kind = ServiceError.ErrorType.Forbidden,
						StatusCode = statusCode,
						Title = response.Title,
						Detail = response.Detail
					});
					
				// A 409 response becomes ConflictGooseError. It carries existing_id and
				// object_path from the extension data when they are present, and null when they
				// are absent.
				case HttpStatusCode.Conflict:
					return new Result<T, GooseError>.Err(new GooseError.ConflictGooseError
					{
						Kind = ServiceError.ErrorType.Conflict,
						StatusCode = statusCode,
						Title = response.Title,
						Detail = response.Detail,
						ExistingId = response.Extension.TryGetValue("existing_id", out var existingId) ? existingId.ToString() : null,
						ObjectPath = response.Extension.TryGetValue("object_path", out var objectPath) ? objectPath.ToString() : null
					});

				// Any other status with a parsed body, for example 429 or 503, is reported with
				// the Other kind but keeps its title and detail.
				default:
					return new Result<T, GooseError>.Err(new GooseError
					{
						Kind = ServiceError.ErrorType.Other,
						StatusCode = statusCode,
						Title = response.Title,
						Detail = response.Detail
					});
			}
		}
	}
}
