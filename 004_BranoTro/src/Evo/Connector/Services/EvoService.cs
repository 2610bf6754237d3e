using Google.Protobuf.WellKnownTypes;
using Grpc.Core;

using BranoTro.Evo.ConnectorRestLib;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity.V2;
using BranoTro.Evo.ConnectorRestLib.Goose.V1;
using BranoTro.Evo.ConnectorRestLib.Goose.V2_2_0;
using BranoTro.Evo.ConnectorRestLib.UiModel;
using BranoTro.Evo.ConnectorRestLib.Workspaces.V1;
#if WINDOWS
using BranoTro.Evo.Connector.UiAdapters;
using BranoTro.Evo.ConnectorGUI;
#endif
using BranoTro.Evo.Connector.UiModel;
using BranoTro.Evo.Connector.Converters;

namespace BranoTro.Evo.Connector.Services
{
    /// <summary>
    /// Implements the gRPC Evo service for the host application. Dialog calls block until the user
    /// closes the dialog. gRPC creates this class for each call, so cancellation tokens, cached hub
    /// data and imported sections are held for the session in UserSessionData.
    /// </summary>
    public class EvoService(
        Microsoft.Extensions.Logging.ILogger<EvoService> logger,
        BranoTro.Evo.ConnectorRestLib.EvoIdentity.IClient client,
        UserSessionData userSessionData,
        EvoEnvironment environment,
        BranoTro.Evo.ConnectorRestLib.EvoIdentity.V2.EntitlementsHttpClient entitlementsHttpClient,
        System.Net.Http.IHttpClientFactory httpClientFactory) : BranoTro.EvoService.V1.Evo.EvoBase
    {
        #region USER INTERFACE (these functions should only be wrapping the GUI implementation)
        private uint _lastToken { get => userSessionData.LastToken; set => userSessionData.LastToken = value; }
        private Dictionary<Guid, HubData> _instanceId_serviceData_map => userSessionData.HubDataByInstance;
        private Dictionary<uint, CancellationTokenSource> _cancellationSources => userSessionData.CancellationSources;
        private CancellationTokenSource? GetCancellationSource(uint? index)
        {
            // Zero and null both mean the caller asked for no cancellation, so
            // CreateCancellationToken never hands out zero: the pre-increment makes the first
            // index 1.
            if (index == null || index == 0)
                return null;

            // Any nonzero index must come from CreateCancellationToken and not yet be destroyed;
            // an unknown index throws KeyNotFoundException from the dictionary lookup rather than
            // returning null.
            return _cancellationSources[(uint)index];
        }

        private CancellationToken? GetCancellationToken(uint? index)
        {
            var src = GetCancellationSource(index);
            if (src == null)
                return null;

            return src.Token;
        }

        public override Task<Google.Protobuf.WellKnownTypes.UInt32Value> CreateCancellationToken(Empty request, ServerCallContext context)
        {
            // Pre-increment keeps zero reserved as the "no token" value. Indices are never reused
            // while the counter grows, so after 3 calls the issued indices are 1, 2 and 3 even if
            // some were destroyed.
            uint index = ++_lastToken;
            _cancellationSources.Add(index, new CancellationTokenSource());
            return Task.FromResult(new Google.Protobuf.WellKnownTypes.UInt32Value() { Value = index });
        }

        public override Task<Empty> DestroyCancellationToken(Google.Protobuf.WellKnownTypes.UInt32Value index, ServerCallContext context)
        {
            // The source is only removed from the map and not disposed or cancelled. A later
            // CancelOperation or request using this index fails in the dictionary lookup.
            _cancellationSources.Remove(index.Value);
            return Task.FromResult(new Empty());
        }

        public override Task<Empty> CancelOperation(Google.Protobuf.WellKnownTypes.UInt32Value index, ServerCallContext context)
        {
            var src = GetCancellationSource(index.Value);
            if (src == null)
                return Task.FromResult(new Empty());

            // Cancelling affects every in-flight request that passed this same index, because they
            // all share one CancellationTokenSource.
            src.Cancel();
            return Task.FromResult(new Empty());
        }
        
        public override async Task<BranoTro.EvoService.V1.SignedInUserInfoReply> SignedInUserInfo(Empty request, ServerCallContext context)
        {
            var res = await client.UserInfo(userSessionData.OAuthTokenManager);
            if (res.IsErr())
            {
                // Any failure returns an empty reply with no user, which callers can read as "not
                // signed in"; the error itself is not reported.
                return new BranoTro.EvoService.V1.SignedInUserInfoReply();
            }

            var user = res.AsOk().Value;
            return new BranoTro.EvoService.V1.SignedInUserInfoReply() { EmailAndId = new BranoTro.EvoService.V1.NameAndIdPair() { Id = user.Id, Name = user.Email } };
        }

#if WINDOWS
        public override Task<BranoTro.EvoService.V1.SelectInstanceAndWorkspaceReply> SelectInstanceAndWorkspace(BranoTro.EvoService.V1.SelectInstanceAndWorkspaceRequest request, ServerCallContext context)
        {
            // The window handle from the host is used as the parent of the dialog, so the dialog
            // docks to the calling application's window.
            var selectionAdapter = new InstanceAndWorkspaceAdapter((nint)request.ParentWinHandle, userSessionData.OAuthTokenManager, client, entitlementsHttpClient, environment);

            // These handlers forward the host's close and resize notifications to the open dialog.
            // They are removed in finally so a closed dialog never receives events, even if the
            // dialog throws.
            var closingHandler = new EventHandler<WinHandleEventArgs>((sender, e) => { selectionAdapter.OnParentFormClosing(e.WinHandle); });
            var resizeHandler = new EventHandler<WinHandleEventArgs>((sender, e) => { selectionAdapter.OnParentFormResize(e.WinHandle); });
            userSessionData.ParentFormClosingObservable += closingHandler;
            userSessionData.ParentFormResizeObservable += resizeHandler;
            BranoTro.EvoService.V1.SelectInstanceAndWorkspaceReply reply;
            try
            {
                // This call blocks until the user closes the dialog; the gRPC reply is sent only
                // afterwards.
                reply = selectionAdapter.SelectInstancesAndWorkspace(request.CurrentInstanceId, request.CurrentWorkspaceId);
            }
            finally
            {
                userSessionData.ParentFormClosingObservable -= closingHandler;
                userSessionData.ParentFormResizeObservable -= resizeHandler;
            }

            return Task.FromResult(reply);
        }
#endif

        #endregion USER INTERFACE

        /// <summary>
        /// Each overload returns null on success or a message naming the first field that failed to
        /// parse. Later fields are not parsed once one fails and are left as Guid.Empty.
        /// </summary>
        private static string? ParseRequestGuids(string instanceString, out Guid instanceId)
        {
            instanceId = new Guid();
            if (!Guid.TryParse(instanceString, out instanceId))
                return "The provided instance id is not a valid GUID: " + instanceString;

            return null;
        }

        private static string? ParseRequestGuids(string instanceString, out Guid instanceId, string workspaceString, out Guid workspaceId)
        {
            string? error = ParseRequestGuids(instanceString, out instanceId);
            workspaceId = new Guid();

            // The workspace is parsed only when the instance parsed, so only one error message is
            // ever returned.
            if (error == null && !Guid.TryParse(workspaceString, out workspaceId))
                error = "The provided workspace id is not a valid GUID: " + workspaceString;

            return error;
        }

        public static string? ParseRequestGuids(BranoTro.EvoService.V1.GenericRequest request, out Guid instanceId, out Guid workspaceId)
        {
            return ParseRequestGuids(request.InstanceId, out instanceId, request.WorkspaceId, out workspaceId);
        }

        private static string? ParseRequestGuids(BranoTro.EvoService.V1.ImportRequest request, out Guid instanceId, out Guid workspaceId, out Guid objectId)
        {
            string? error = ParseRequestGuids(request.InstanceId, out instanceId, request.WorkspaceId, out workspaceId);
            objectId = new Guid();

            if (error == null && !Guid.TryParse(request.ObjectId, out objectId))
                error = "The provided object id is not a valid GUID: " + request.ObjectId;

            return error;
        }

#if WINDOWS
        public override Task<BranoTro.EvoService.V1.SelectImportActionsReply> SelectImportActions(BranoTro.EvoService.V1.SelectImportActionsRequest request, ServerCallContext context)
        {
            string? error = ParseRequestGuids(request.RequestInfo, out var instanceId, out var workspaceId);

            if (error != null)
                return Task.FromResult(new BranoTro.EvoService.V1.SelectImportActionsReply() { Error = error });

            var schemas = new List<string>();
            // The dialog is offered only the schemas the host registered through
            // SelectSupportedSchema. An empty list gives the dialog no schemas at all, and one
            // unknown enum value fails the whole request.
            foreach (var schema in userSessionData.supportedSchemas)
            {
                switch (schema)
                {
                    case BranoTro.EvoService.V1.SupportedSchema.DesignGeometrySchema:
                        schemas.Add(BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0.DesignGeometry.SchemaName);
                        break;
                    case BranoTro.EvoService.V1.SupportedSchema.GeologicalSectionsSchema:
                        schemas.Add(BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.GeologicalSections.SchemaName);
                        break;
                    case BranoTro.EvoService.V1.SupportedSchema.GeologicalModelMeshesSchema:
                        schemas.Add(BranoTro.Evo.ConnectorRestLib.Goose.V2_2_0.GeologicalModelMeshes.SchemaName);
                        break;
                    case BranoTro.EvoService.V1.SupportedSchema.TriangleMeshSchema:
                        schemas.Add(BranoTro.Evo.ConnectorRestLib.Goose.V2_2_0.TriangleMesh.SchemaName);
                        break;
                    default:
                        // Returning from inside the loop stops at the first unsupported schema;
                        // schemas already collected are discarded.
                        return Task.FromResult(new BranoTro.EvoService.V1.SelectImportActionsReply() { Error = $"The provided schema is not supported: {schema}" });
                };
            }

            var parent = (nint)request.ParentWinHandle;
            var view = new ImportForm(parent);
            var model = new ImportModel(userSessionData.OAuthTokenManager, client, entitlementsHttpClient, environment, instanceId, workspaceId);
            var selectionAdapter = new ImportAdapter(parent, view, model, schemas);

            var closingHandler = new EventHandler<WinHandleEventArgs>((sender, e) => { selectionAdapter.OnParentFormClosing(e.WinHandle); });
            var resizeHandler = new EventHandler<WinHandleEventArgs>((sender, e) => { selectionAdapter.OnParentFormResize(e.WinHandle); });
            userSessionData.ParentFormClosingObservable += closingHandler;
            userSessionData.ParentFormResizeObservable += resizeHandler;
            try
            {
                selectionAdapter.Start();
            }
            finally
            {
                userSessionData.ParentFormClosingObservable -= closingHandler;
                userSessionData.ParentFormResizeObservable -= resizeHandler;
            }

            // Error is checked before cancellation, so a dialog that both failed and closed
            // reports the error.
            if (selectionAdapter.ImportErrored(out var errorMessage))
            {
                return Task.FromResult(new BranoTro.EvoService.V1.SelectImportActionsReply() { Error = errorMessage });
            }

            if (selectionAdapter.ImportCancelled())
            {
                return Task.FromResult(new BranoTro.EvoService.V1.SelectImportActionsReply{Cancelled = new Empty()});
            }

            var importData = selectionAdapter.GetSelectedItem();
            // The chosen item's schema is checked again after the dialog closes. A valid schema
            // may still come with a message, which is passed on as a warning rather than an error.
            var supportedResult = ConnectorRestLib.Utilities.IsSupportedObjectSchema(importData.Schema);
            if (!supportedResult.valid)
            {
                return Task.FromResult(new BranoTro.EvoService.V1.SelectImportActionsReply() { Error = supportedResult.message });
            }

            var reply = new BranoTro.EvoService.V1.SelectImportActionsReply()
            {
                SelectedItems = new BranoTro.EvoService.V1.SelectedImportItemList()
            };
            if (!string.IsNullOrEmpty(supportedResult.message))
            {
                reply.SelectedItems.Warnings.Add(supportedResult.message);
            }

            reply.SelectedItems.Items.Add(new BranoTro.EvoService.V1.SelectedImportItem
            {
                DataLocation = importData.DataLocation,
                Name = importData.Name,
                Schema = importData.Schema,
                Version = importData.Version,
                LastPublished = importData.LastPublished,
                Id = importData.Id,
            });
            return Task.FromResult(reply);
        }
#endif

        /// <summary>
        /// Hub data for an instance is fetched once and then cached for the session. Failures are
        /// not cached, so the next call for the same instance asks the identity client again.
        /// </summary>
        private async Task<BranoTro.Evo.ConnectorRestLib.Result<HubData, string>> GetHubData(Guid instanceId)
        {
            if (!_instanceId_serviceData_map.TryGetValue(instanceId, out var hubData))
            {
                var serviceUrlsOrError = await client.GetHubData(userSessionData.OAuthTokenManager, instanceId, "evo");
                if (serviceUrlsOrError.IsErr())
                {
                    return new BranoTro.Evo.ConnectorRestLib.Result<HubData, string>.Err(serviceUrlsOrError.AsErr().Value.statusMessage);
                }

                hubData = serviceUrlsOrError.AsOk().Value;
                // Add, not an indexer set: a second concurrent request for the same instance that
                // also missed the cache would throw here on the duplicate key.
                _instanceId_serviceData_map.Add(instanceId, hubData);
            }

            return new BranoTro.Evo.ConnectorRestLib.Result<HubData, string>.Ok(hubData);
        }

        public override async Task<BranoTro.EvoService.V1.PublishDesignGeometryReply> PublishDesignGeometry(BranoTro.EvoService.V1.PublishDesignGeometryRequest request, ServerCallContext context)
        {
            string? error = ParseRequestGuids(request.RequestInfo, out var instanceId, out var workspaceId);
            if (error != null)
                return ReplyWithError_PublishDesignGeometryReply(error);

            var hubDataResult = await GetHubData(instanceId);
            if (hubDataResult.IsErr())
            {
                error = hubDataResult.AsErr().Value;
                return ReplyWithError_PublishDesignGeometryReply(error);
            }

            var hubData = hubDataResult.AsOk().Value;
            // The object path is derived from the object name alone. For example, a name "Pit"
            // gives "Pit.json", so publishing two geometries with the same name targets the same
            // path, and the second becomes an update.
            string objectPath = request.DesignGeometry.BaseSpatialDataProperties.BaseObjectProperties.Name + ".json";
            using var client = new EvoHttpClient(environment);
            var gooseClient = new BranoTro.Evo.ConnectorRestLib.Goose.V1.GooseClient(ConnectorRestLib.Logging.Factory.CreateLogger<ConnectorRestLib.Goose.V1.GooseClient>(), client, environment);

            //Check if object exists
            bool isUpdate = false;
            string? publishedObjectId = null;
            CancellationToken? cancelToken = GetCancellationToken(request.RequestInfo.CancelToken);
            var getObjectResponse = await gooseClient.GetObjectAsync(userSessionData.OAuthTokenManager, hubData.Url, instanceId, workspaceId, objectPath, cancellationToken: cancelToken);
            if (getObjectResponse == null)
            {
                return ReplyWithError_PublishDesignGeometryReply("Trying to check if the path exist failed. No response was returned.");
            }
            else if (getObjectResponse.IsErr())
            {
                var getObjectError = getObjectResponse.AsErr().Value;
                // Only NotFound means "object does not exist yet, create it". Any other error,
                // including auth or server failures, aborts the publish before any conversion or
                // upload.
                if (getObjectError.StatusCode != System.Net.HttpStatusCode.NotFound)
                {
                    return ReplyWithError_PublishDesignGeometryReply($"Trying to check if the path exist failed with: {getObjectResponse.AsErr().Value}");
                }
            }
            else
            {
                // An existing object at the path turns this publish into a new version of it. Its
                // id is kept so the new content carries the same Uuid.
                isUpdate = true;
                publishedObjectId = getObjectResponse.AsOk().Value?.ObjectId;
            }

            using BinaryBlobs binaryBlobs = new();
            var designGeomConverter = new DesignGeometryConverter(binaryBlobs);
            BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0.DesignGeometry designGeometry;
            try
            {
                designGeometry = await designGeomConverter.Convert(request.DesignGeometry);

                var messages = Validators.Validate(designGeometry);
                if (messages.Length > 0)
                {
                    return ReplyWithError_PublishDesignGeometryReply("Invalid design geometry:\n\n" + string.Join("\n", messages));
                }

                // The Uuid is overwritten only after validation. Validation therefore runs on the
                // converter's own Uuid, and the published id replaces it only for updates where
                // the server returned one.
                if (isUpdate && publishedObjectId != null)
                {
                    designGeometry.Uuid = publishedObjectId;
                }

                // Blobs are uploaded before the object JSON is created, so the object never
                // references data that is not yet stored. If the upload throws, nothing is created
                // and the catch below reports the message.
                await designGeomConverter.UploadBlobsAsync(gooseClient, userSessionData.OAuthTokenManager, instanceId, workspaceId, hubData.Url);
            }
            catch (Exception ex)
            {
                return ReplyWithError_PublishDesignGeometryReply($"Failed to convert request to object. Error:\n\n" + ex.Message);
            }

            var serialized = ConnectorRestLib.Utilities.Serialize(designGeometry);
            // The cancel token is passed to the lookup and the final create but not to the blob
            // upload, so cancelling mid-upload takes effect only at the create call.
            var response = await gooseClient.CreateObjectAsync(userSessionData.OAuthTokenManager, hubData.Url, instanceId, workspaceId, objectPath, serialized, cancellationToken: cancelToken);

            if (response.IsErr())
            {
                return ReplyWithError_PublishDesignGeometryReply($"Failed to create object. Error:\n\n{response.AsErr().Value}");
            }

            var reply = new BranoTro.EvoService.V1.PublishDesignGeometryReply()
            {
                ReplyInfo = GenericReply_Success(),
                PublishedUuid = response.AsOk().Value?.ObjectId,
                VersionId = response.AsOk().Value?.VersionId,
            };

            return reply;
        }

        public override async Task<BranoTro.EvoService.V1.ImportGeologicalModelMeshesReply> ImportGeologicalModelMeshes(BranoTro.EvoService.V1.ImportRequest request, ServerCallContext context)
        {
            string? error = ParseRequestGuids(request, out var instanceId, out var workspaceId, out var objectId);
            if (error != null)
                return ReplyWithError_ImportGeologicalModelMeshesReply(error);

            var hubDataResult = await GetHubData(instanceId);
            if (hubDataResult.IsErr())
            {
                error = hubDataResult.AsErr().Value;
                return ReplyWithError_ImportGeologicalModelMeshesReply(error);
            }

            var hubData = hubDataResult.AsOk().Value;
            using var client = new EvoHttpClient(environment);
            var gooseClient = new BranoTro.Evo.ConnectorRestLib.Goose.V1.GooseClient(ConnectorRestLib.Logging.Factory.CreateLogger<ConnectorRestLib.Goose.V1.GooseClient>(), client, environment);

            CancellationToken? cancelToken = GetCancellationToken(request.CancelToken);
            var getObjectResponse = await gooseClient.GetObjectAsync(userSessionData.OAuthTokenManager, hubData.Url, instanceId, workspaceId, objectId.ToString(), CreateVersionQuery(request), cancellationToken: cancelToken);
            if (getObjectResponse.IsErr())
            {
                return ReplyWithError_ImportGeologicalModelMeshesReply($"Could not retrieve object: {getObjectResponse.AsErr().Value}");
            }

            // The null-forgiving operator assumes an Ok result always carries a body. A null body
            // surfaces as a NullReferenceException in the try block below.
            GetObjectResponse geologicalModelMeshes = getObjectResponse.AsOk().Value!;

            var isSchemaSupported = ConnectorRestLib.Utilities.IsSupportedObjectSchema(geologicalModelMeshes.ObjectSchema);
            if (!isSchemaSupported.valid)
            {
                return ReplyWithError_ImportGeologicalModelMeshesReply(isSchemaSupported.message);
            }

            using BinaryBlobs binaryBlobs = new();
            var geologicalModelMeshesConverter = new GeologicalModelMeshesConverter(binaryBlobs);
            BranoTro.EvoService.V1.GeologicalModelMeshes protoMeshes;
            try
            {
                // Binary data linked from the object must be downloaded into binaryBlobs before
                // AsObject, which reads array data from those blobs.
                await binaryBlobs.Download(geologicalModelMeshes.Links.Data);
                protoMeshes = await geologicalModelMeshesConverter.Convert(geologicalModelMeshes.AsObject<GeologicalModelMeshes>(binaryBlobs));
            }
            catch (NullReferenceException)
            {
                return ReplyWithError_ImportGeologicalModelMeshesReply($"Object response is null: {getObjectResponse.AsErr().Value}", ToWarnings(isSchemaSupported.message));
            }
            catch (Exception ex)
            {
                return ReplyWithError_ImportGeologicalModelMeshesReply($"Failed to convert request to object. Error:\n\n" + ex.Message, ToWarnings(isSchemaSupported.message));
            }

            var reply = new BranoTro.EvoService.V1.ImportGeologicalModelMeshesReply()
            {
                ReplyInfo = GenericReply_Success(),
                GeologicalModelMeshes = protoMeshes,
            };
            if (!string.IsNullOrEmpty(isSchemaSupported.message))
            {
                reply.ReplyInfo.Warnings.Add(isSchemaSupported.message);
            }
            return reply;
        }

        public override async Task<BranoTro.EvoService.V1.ImportTriangleMeshReply> ImportTriangleMesh(BranoTro.EvoService.V1.ImportRequest request, ServerCallContext context)
        {
            string? error = ParseRequestGuids(request, out var instanceId, out var workspaceId, out var objectId);
            if (error != null)
                return ReplyWithError_ImportTriangleMeshReply(error);

            var hubDataResult = await GetHubData(instanceId);
            if (hubDataResult.IsErr())
            {
                error = hubDataResult.AsErr().Value;
                return ReplyWithError_ImportTriangleMeshReply(error);
            }

            var hubData = hubDataResult.AsOk().Value;
            using var client = new EvoHttpClient(environment);
            var gooseClient = new BranoTro.Evo.ConnectorRestLib.Goose.V1.GooseClient(ConnectorRestLib.Logging.Factory.CreateLogger<ConnectorRestLib.Goose.V1.GooseClient>(), client, environment);

            CancellationToken? cancelToken = GetCancellationToken(request.CancelToken);
            var getObjectResponse = await gooseClient.GetObjectAsync(userSessionData.OAuthTokenManager, hubData.Url, instanceId, workspaceId, objectId.ToString(), CreateVersionQuery(request), cancellationToken: cancelToken);
            if (getObjectResponse.IsErr())
            {
                return ReplyWithError_ImportTriangleMeshReply($"Could not retrieve object: {getObjectResponse.AsErr().Value}");
            }

            GetObjectResponse triangleMesh = getObjectResponse.AsOk().Value!;

            var isSchemaSupported = ConnectorRestLib.Utilities.IsSupportedObjectSchema(triangleMesh.ObjectSchema);
            if (!isSchemaSupported.valid)
            {
                return ReplyWithError_ImportTriangleMeshReply(isSchemaSupported.message);
            }

            using BinaryBlobs binaryBlobs = new();
            var triangleMeshConverter = new TriangleMeshConverter(binaryBlobs);
            BranoTro.EvoService.V1.TriangleMesh protoMesh;
            try
            {
                await binaryBlobs.Download(triangleMesh.Links.Data);
                protoMesh = await triangleMeshConverter.Convert(triangleMesh.AsObject<TriangleMesh>(binaryBlobs));
            }
            catch (NullReferenceException)
            {
                return ReplyWithError_ImportTriangleMeshReply($"Object response is null: {getObjectResponse.AsErr().Value}", ToWarnings(isSchemaSupported.message));
            }
            catch (Exception ex)
            {
                return ReplyWithError_ImportTriangleMeshReply($"Failed to convert request to object. Error:\n\n" + ex.Message, ToWarnings(isSchemaSupported.message));
            }

            var reply = new BranoTro.EvoService.V1.ImportTriangleMeshReply()
            {
                ReplyInfo = GenericReply_Success(),
                TriangleMesh = protoMesh,
            };
            if (!string.IsNullOrEmpty(isSchemaSupported.message))
            {
                reply.ReplyInfo.Warnings.Add(isSchemaSupported.message);
            }
            return reply;
        }

        public override async Task<BranoTro.EvoService.V1.ImportGeologicalSectionsReply> ImportGeologicalSections(BranoTro.EvoService.V1.ImportRequest request, ServerCallContext context)
        {
            string? error = ParseRequestGuids(request, out var instanceId, out var workspaceId, out var objectId);
            if (error != null)
                return ReplyWithError_ImportGeologicalSectionsReply(error);

            var hubDataResult = await GetHubData(instanceId);
            if (hubDataResult.IsErr())
            {
                error = hubDataResult.AsErr().Value;
                return ReplyWithError_ImportGeologicalSectionsReply(error);
            }

            var hubData = hubDataResult.AsOk().Value;
            using var client = new EvoHttpClient(environment);
            var gooseClient = new BranoTro.Evo.ConnectorRestLib.Goose.V1.GooseClient(ConnectorRestLib.Logging.Factory.CreateLogger<ConnectorRestLib.Goose.V1.GooseClient>(), client, environment);

            CancellationToken? cancelToken = GetCancellationToken(request.CancelToken);
            var getObjectResponse = await gooseClient.GetObjectAsync(userSessionData.OAuthTokenManager, hubData.Url, instanceId, workspaceId, objectId.ToString(), CreateVersionQuery(request), cancellationToken: cancelToken);
            if (getObjectResponse.IsErr())
            {
                return ReplyWithError_ImportGeologicalSectionsReply($"Could not retrieve object: {getObjectResponse.AsErr().Value}");
            }

            GetObjectResponse geologicalSections = getObjectResponse.AsOk().Value!;

            var isSchemaSupported = ConnectorRestLib.Utilities.IsSupportedObjectSchema(geologicalSections.ObjectSchema);
            if (!isSchemaSupported.valid)
            {
                return ReplyWithError_ImportGeologicalSectionsReply(isSchemaSupported.message);
            }

            using BinaryBlobs binaryBlobs = new();
            var geologicalSectionsConverter = new GeologicalSectionsConverter(binaryBlobs);
            BranoTro.EvoService.V1.GeologicalSections protoSections;
            try
            {
                await binaryBlobs.Download(geologicalSections.Links.Data);
                protoSections = await geologicalSectionsConverter.Convert(geologicalSections.AsObject<BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.GeologicalSections>(binaryBlobs));
            }
            catch (NullReferenceException)
            {
                return ReplyWithError_ImportGeologicalSectionsReply($"Object response is null: {getObjectResponse.AsErr().Value}", ToWarnings(isSchemaSupported.message));
            }
            catch (Exception ex)
            {
                return ReplyWithError_ImportGeologicalSectionsReply($"Failed to convert request to object. Error:\n\n" + ex.Message, ToWarnings(isSchemaSupported.message));
            }
            // Imported sections are kept server-side so a later SelectGeologicalSections call can
            // refer to them by index. The index sent back is the position just appended, Count -
            // 1.
            userSessionData.ImportedGeologicalSections.Add(protoSections);

            var reply = new BranoTro.EvoService.V1.ImportGeologicalSectionsReply()
            {
                ReplyInfo = GenericReply_Success(),
                GeologicalSections = protoSections,
                ImportedGeologicalSectionsIndex = userSessionData.ImportedGeologicalSections.Count - 1,
            };
            if (!string.IsNullOrEmpty(isSchemaSupported.message))
            {
                reply.ReplyInfo.Warnings.Add(isSchemaSupported.message);
            }
            return reply;
        }

#if WINDOWS
        public override Task<BranoTro.EvoService.V1.SelectGeologicalSectionsReply> SelectGeologicalSections(BranoTro.EvoService.V1.SelectGeologicalSectionsRequest request, ServerCallContext context)
        {
            var parent = (nint)request.ParentWinHandle;
            var view = new SelectGeologicalSectionsForm(parent, request.CanSelectOnlyEqualTransformation);
            // The index must be one returned by ImportGeologicalSections and still present; an
            // out-of-range index throws ArgumentOutOfRangeException from the list.
            var geologicalSections = userSessionData.ImportedGeologicalSections[request.ImportedGeologicalSectionsIndex];

            var model = new SelectGeologicalSectionsModel(geologicalSections);
            var adapter = new SelectGeologicalSectionsAdapter(parent, view, model);

            var closingHandler = new EventHandler<WinHandleEventArgs>((sender, e) => { adapter.OnParentFormClosing(e.WinHandle); });
            var resizeHandler = new EventHandler<WinHandleEventArgs>((sender, e) => { adapter.OnParentFormResize(e.WinHandle); });
            userSessionData.ParentFormClosingObservable += closingHandler;
            userSessionData.ParentFormResizeObservable += resizeHandler;
            try
            {
                // The dialog runs synchronously inside the try, so the handlers stay attached for
                // exactly the time the dialog is open.
                var reply = adapter.SelectGeologicalSectionIndices();
                return Task.FromResult(reply);
            }
            finally
            {
                userSessionData.ParentFormClosingObservable -= closingHandler;
                userSessionData.ParentFormResizeObservable -= resizeHandler;
            }
        }
#endif

        public override Task<Empty> FreeImportedGeologicalSections(BranoTro.EvoService.V1.FreeImportedGeologicalSectionsRequest request, ServerCallContext context)
        {
            // RemoveAt shifts later entries down, so any index the client still holds for a later
            // import now points at a different section or past the end.
            userSessionData.ImportedGeologicalSections.RemoveAt(request.ImportedGeologicalSectionsIndex);
            return Task.FromResult(new Empty());
        }

        /// <summary>
        /// An empty or whitespace VersionId adds no query parameter, so the latest version of the
        /// object is fetched.
        /// </summary>
        private List<KeyValuePair<string, object>> CreateVersionQuery(BranoTro.EvoService.V1.ImportRequest request)
        {
            List<KeyValuePair<string, object>> query = [];
            if (!string.IsNullOrWhiteSpace(request.VersionId))
                query.Add(new KeyValuePair<string, object>("version", request.VersionId));

            return query;
        }

        public override async Task<BranoTro.EvoService.V1.ImportDesignGeometryReply> ImportDesignGeometry(BranoTro.EvoService.V1.ImportRequest request, ServerCallContext context)
        {
            string? error = ParseRequestGuids(request, out var instanceId, out var workspaceId, out var objectId);
            if (error != null)
                return ReplyWithError_ImportDesignGeometryReply(error);

            var hubDataResult = await GetHubData(instanceId);
            if (hubDataResult.IsErr())
            {
                error = hubDataResult.AsErr().Value;
                return ReplyWithError_ImportDesignGeometryReply(error);
            }

            var hubData = hubDataResult.AsOk().Value;
            using var client = new EvoHttpClient(environment);
            var gooseClient = new BranoTro.Evo.ConnectorRestLib.Goose.V1.GooseClient(ConnectorRestLib.Logging.Factory.CreateLogger<ConnectorRestLib.Goose.V1.GooseClient>(), client, environment);

            CancellationToken? cancelToken = GetCancellationToken(request.CancelToken);
            var getObjectResponse = await gooseClient.GetObjectAsync(userSessionData.OAuthTokenManager, hubData.Url, instanceId, workspaceId, objectId.ToString(), CreateVersionQuery(request), cancellationToken: cancelToken);
            if (getObjectResponse.IsErr())
            {
                return ReplyWithError_ImportDesignGeometryReply($"Could not retrieve object: {getObjectResponse.AsErr().Value}");
            }

            GetObjectResponse designGeometry = getObjectResponse.AsOk().Value!;

            using BinaryBlobs binaryBlobs = new();
            var designGeometryConverter = new DesignGeometryConverter(binaryBlobs);
            // The schema check runs after the converter is created but before any download, so an
            // unsupported schema costs only the metadata request.
            var isSchemaSupported = ConnectorRestLib.Utilities.IsSupportedObjectSchema(designGeometry.ObjectSchema);
            if (!isSchemaSupported.valid)
            {
                return ReplyWithError_ImportDesignGeometryReply(isSchemaSupported.message);
            }

            try
            {
                await binaryBlobs.Download(designGeometry.Links.Data);
                var designGeom = designGeometry.AsObject<BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0.DesignGeometry>(binaryBlobs);
                // Kind is compared as an exact, case-sensitive string. A 2D object cannot go into
                // a 3D session and a 3D object cannot go into a 2D session; any other Kind, or an
                // unset dimension mode, passes through unchecked.
                if (designGeom.Kind.Equals("Planar2D") && userSessionData.currentDimensionMode == BranoTro.EvoService.V1.DimensionMode.Dim3D)
                {
                    return ReplyWithError_ImportDesignGeometryReply("Cannot import a 2D object to a 3D geometry.", ToWarnings(isSchemaSupported.message));
                }
                if (designGeom.Kind.Equals("Domain3D") && userSessionData.currentDimensionMode == BranoTro.EvoService.V1.DimensionMode.Dim2D)
                {
                    return ReplyWithError_ImportDesignGeometryReply("Cannot import a 3D object to a 2D geometry.", ToWarnings(isSchemaSupported.message));
                }

                var protoDesign = await designGeometryConverter.Convert(designGeom);
                var reply = new BranoTro.EvoService.V1.ImportDesignGeometryReply()
                {
                    ReplyInfo = GenericReply_Success(),
                    DesignGeometry = protoDesign,
                };
                if (!string.IsNullOrEmpty(isSchemaSupported.message))
                {
                    reply.ReplyInfo.Warnings.Add(isSchemaSupported.message);
                }
                return reply;
            }
            catch (NullReferenceException)
            {
                return ReplyWithError_ImportDesignGeometryReply($"Object response is null: {getObjectResponse.AsErr().Value}", ToWarnings(isSchemaSupported.message));
            }
            catch (Exception ex)
            {
                return ReplyWithError_ImportDesignGeometryReply($"Failed to convert request to object. Error:\n\n" + ex.Message, ToWarnings(isSchemaSupported.message));
            }
        }

        public override async Task<BranoTro.EvoService.V1.GetInstancesReply> GetInstances(Empty request, ServerCallContext context)
        {
            string profile = "evo";

            // The "evo" profile selects which instances the discovery service returns; the same
            // profile name is used when resolving hub data.
            var response = await client.DiscoverInstances(userSessionData.OAuthTokenManager, profile);
            if (!response.IsOk())
            {
                return ReplyWithError_GetInstancesReply($"The discovery service failed with the following error: {response.AsErr().Value}");
            }

            var discovery = response.AsOk().Value;
            var instances = discovery?.Instances;
            // A successful response without an instance list is still treated as an error, so the
            // client never gets a success reply with missing data.
            if (instances == null)
            {
                return ReplyWithError_GetInstancesReply("Error while trying to retrieve instances.");
            }

            var instanceMsg = new BranoTro.EvoService.V1.GetInstancesReply() { ReplyInfo = GenericReply_Success() };
            foreach(var instance in instances)
            {
                var instanceData = new BranoTro.EvoService.V1.InstanceData() { DisplayName = instance.DisplayName, Uuid = instance.Uuid.ToString() };
                instanceMsg.Instances.Add(instanceData);
            }

            return instanceMsg;
        }

        /// <summary>
        /// Always answers true; it lets the host check that the service is reachable.
        /// </summary>
        public override Task<Google.Protobuf.WellKnownTypes.BoolValue> CommunicateWithConnector(Empty request, ServerCallContext context)
        {
            return Task.FromResult(new Google.Protobuf.WellKnownTypes.BoolValue { Value = true });
        }

        public override async Task<BranoTro.EvoService.V1.GetWorkspacesReply> GetWorkspaces(StringValue request, ServerCallContext context)
        {
            string? error = ParseRequestGuids(request.Value, out var instanceId);
            if (error != null)
                return ReplyWithError_GetWorkspacesReply(error);

            var hubDataResult = await GetHubData(instanceId);
            if (hubDataResult.IsErr())
            {
                error = hubDataResult.AsErr().Value;
                return ReplyWithError_GetWorkspacesReply(error);
            }

            var hubData = hubDataResult.AsOk().Value;
            using var client = new EvoHttpClient(environment);
            var workspacesClient = new WorkspacesClient(ConnectorRestLib.Logging.Factory.CreateLogger<WorkspacesClient>(), client);
            // Workspaces are listed with a page size of 100 per request.
            var workspacesResult = await workspacesClient.ListPaginatedWorkspacesAsync(userSessionData.OAuthTokenManager, hubData.Url, instanceId, 100);
            if (workspacesResult.IsErr())
            {
                return ReplyWithError_GetWorkspacesReply($"Failed to get workspaces. Error: {workspacesResult.AsErr().Value}");
            }

            var workspacesMsg = new BranoTro.EvoService.V1.GetWorkspacesReply() { ReplyInfo = GenericReply_Success() };
            var workspaces = workspacesResult.AsOk().Value;
            foreach (var workspace in workspaces)
            {
                var workspaceData = new BranoTro.EvoService.V1.WorkspaceData() { DisplayName = workspace.Name, Uuid = workspace.Id.ToString() };
                workspacesMsg.Workspaces.Add(workspaceData);
            }

            return workspacesMsg;
        }

#if WINDOWS
        public override Task<BranoTro.EvoService.V1.SelectPublishActionsReply> SelectPublishActions(BranoTro.EvoService.V1.SelectPublishActionsRequest request, ServerCallContext context)
        {
            var candidates = new List<PublishCandidate>();
            foreach (var candidate in request.PublishCandidates)
            {
                // Only name and path come from the host; the two middle fields start empty and are
                // filled by the publish dialog.
                candidates.Add(new PublishCandidate(candidate.Name, "", "", candidate.Path));
            }

            // new Guid throws FormatException for malformed instance or workspace ids; unlike the
            // other calls, this request is not validated through ParseRequestGuids.
            var model = new PublishModel(client, userSessionData.OAuthTokenManager, entitlementsHttpClient, environment, new NameAndIdPair(request.Instance.Name, new Guid(request.Instance.Id)), new NameAndIdPair(request.Workspace.Name, new Guid(request.Workspace.Id)), request.PublishingProject, candidates);
            var parent = (nint)request.ParentWinHandle;
            var view = new PublishForm(parent);
            var adapter = new PublishAdapter(parent, view, model);

            var closingHandler = new EventHandler<WinHandleEventArgs>((sender, e) => { adapter.OnParentFormClosing(e.WinHandle); });
            var resizeHandler = new EventHandler<WinHandleEventArgs>((sender, e) => { adapter.OnParentFormResize(e.WinHandle); });
            userSessionData.ParentFormClosingObservable += closingHandler;
            userSessionData.ParentFormResizeObservable += resizeHandler;
            List<PublishCandidate>? selected;
            try
            {
                selected = adapter.GetSelected();
            }
            finally
            {
                userSessionData.ParentFormClosingObservable -= closingHandler;
                userSessionData.ParentFormResizeObservable -= resizeHandler;
            }

            // An adapter error takes priority over the selection. No error and an empty or null
            // selection is reported as a cancel, not a failure.
            if (adapter.GetError() != null)
            {
                return Task.FromResult(ReplyWithError_SelectPublishActionsReply(adapter.GetError()!));
            }

            if (selected == null || selected.Count == 0)
            {
                return Task.FromResult(ReplyWithStatus_SelectPublishActionsReply(BranoTro.EvoService.V1.ActionStatus.Cancel));
            }

            var message = ReplyWithStatus_SelectPublishActionsReply(BranoTro.EvoService.V1.ActionStatus.Success);
            foreach (var candidate in selected)
            {
                // Null names or paths become empty strings because protobuf string fields reject
                // null.
                message.SelectedPublishCandidates.Add(new BranoTro.EvoService.V1.PublishCandidate() { Name = candidate.Name ?? "", Path = candidate.Path ?? "" });
            }

            return Task.FromResult(message);
        }
#endif

        public override Task<Empty> OnParentFormClosing(BranoTro.EvoService.V1.OnParentFormClosingRequest request, ServerCallContext context)
        {
            // Invoking with no subscribers is a no-op, so notifications that arrive while no
            // dialog is open are dropped.
            userSessionData.ParentFormClosingObservable?.Invoke(this, new WinHandleEventArgs((nint)request.ParentWinHandle));
            return Task.FromResult(new Empty());
        }

        public override Task<Empty> OnParentFormResize(BranoTro.EvoService.V1.OnParentFormResizeRequest request, ServerCallContext context)
        {
            userSessionData.ParentFormResizeObservable?.Invoke(this, new WinHandleEventArgs((nint)request.ParentWinHandle));
            return Task.FromResult(new Empty());
        }

        public override Task<Empty> SelectDimensionMode(BranoTro.EvoService.V1.DimensionModeRequest request, ServerCallContext context)
        {
            // The mode is stored for the session and read by ImportDesignGeometry to reject
            // mismatched 2D and 3D objects.
            userSessionData.currentDimensionMode = request.Mode;
            return Task.FromResult(new Empty());
        }

        public override Task<Empty> SelectSupportedSchema(BranoTro.EvoService.V1.SupportedSchemaRequest request, ServerCallContext context)
        {
            // The list is replaced, not merged; sending an empty list leaves no supported schemas
            // for the next import dialog.
            userSessionData.supportedSchemas.Clear();
            foreach (var schema in request.Schema)
            {
                userSessionData.supportedSchemas.Add(schema);
            }
            return Task.FromResult(new Empty());
        }

        private static BranoTro.EvoService.V1.GenericReply GenericReply_Success()
        {
            return new BranoTro.EvoService.V1.GenericReply() { IsSuccessful = true, };
        }

        /// <summary>
        /// Returning null instead of an empty list lets GenericReply_Error skip adding warnings
        /// altogether.
        /// </summary>
        private static IEnumerable<string>? ToWarnings(string warning)
        {
            if (!string.IsNullOrEmpty(warning))
            {
                return [warning];
            }
            return null;
        }

        /// <summary>
        /// Every error reply carries IsSuccessful false and Failure status, so clients may test
        /// either field.
        /// </summary>
        private static BranoTro.EvoService.V1.GenericReply GenericReply_Error(string error, IEnumerable<string>? warnings = null)
        {
            var reply = new BranoTro.EvoService.V1.GenericReply()
            {
                IsSuccessful = false,
                Error = error,
                Status = BranoTro.EvoService.V1.ActionStatus.Failure
            };
            if (warnings != null)
            {
                reply.Warnings.Add(warnings);
            }
            return reply;
        }

        private static BranoTro.EvoService.V1.PublishDesignGeometryReply ReplyWithError_PublishDesignGeometryReply(string error, IEnumerable<string>? warnings = null)
        {
            return new BranoTro.EvoService.V1.PublishDesignGeometryReply() { ReplyInfo = GenericReply_Error(error, warnings) };
        }

        private static BranoTro.EvoService.V1.ImportGeologicalSectionsReply ReplyWithError_ImportGeologicalSectionsReply(string error, IEnumerable<string>? warnings = null)
        {
            return new BranoTro.EvoService.V1.ImportGeologicalSectionsReply() { ReplyInfo = GenericReply_Error(error, warnings) };
        }

        private static BranoTro.EvoService.V1.ImportDesignGeometryReply ReplyWithError_ImportDesignGeometryReply(string error, IEnumerable<string>? warnings = null)
        {
            return new BranoTro.EvoService.V1.ImportDesignGeometryReply() { ReplyInfo = GenericReply_Error(error, warnings) };
        }

        private static BranoTro.EvoService.V1.ImportGeologicalModelMeshesReply ReplyWithError_ImportGeologicalModelMeshesReply(string error, IEnumerable<string>? warnings = null)
        {
            return new BranoTro.EvoService.V1.ImportGeologicalModelMeshesReply() { ReplyInfo = GenericReply_Error(error, warnings) };
        }

        private static BranoTro.EvoService.V1.ImportTriangleMeshReply ReplyWithError_ImportTriangleMeshReply(string error, IEnumerable<string>? warnings = null)
        {
            return new BranoTro.EvoService.V1.ImportTriangleMeshReply() { ReplyInfo = GenericReply_Error(error, warnings) };
        }

        private static BranoTro.EvoService.V1.GetInstancesReply ReplyWithError_GetInstancesReply(string error, IEnumerable<string>? warnings = null)
        {
            return new BranoTro.EvoService.V1.GetInstancesReply() { ReplyInfo = GenericReply_Error(error, warnings) };
        }

        private static BranoTro.EvoService.V1.GetWorkspacesReply ReplyWithError_GetWorkspacesReply(string error, IEnumerable<string>? warnings = null)
        {
            return new BranoTro.EvoService.V1.GetWorkspacesReply() { ReplyInfo = GenericReply_Error(error, warnings) };
        }

        private static BranoTro.EvoService.V1.SelectPublishActionsReply ReplyWithError_SelectPublishActionsReply(string error, IEnumerable<string>? warnings = null)
        {
            return new BranoTro.EvoService.V1.SelectPublishActionsReply() { ReplyInfo = GenericReply_Error(error, warnings) };
        }

        private static BranoTro.EvoService.V1.SelectPublishActionsReply ReplyWithStatus_SelectPublishActionsReply(BranoTro.EvoService.V1.ActionStatus status)
        {
            // Cancel counts as successful because only Failure sets IsSuccessful to false; callers
            // must read Status to tell a cancel from a completed selection.
            return new BranoTro.EvoService.V1.SelectPublishActionsReply() { ReplyInfo = new BranoTro.EvoService.V1.GenericReply() { IsSuccessful = status != BranoTro.EvoService.V1.ActionStatus.Failure, Error = string.Empty, Status = status } };
        }
    }
}
