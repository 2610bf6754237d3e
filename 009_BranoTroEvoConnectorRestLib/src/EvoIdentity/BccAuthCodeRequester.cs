/*
 * Obtains an OAuth authorization code through the desktop connection client using PKCE. Each
 * attempt takes a named mutex and checks that the client is running, recent enough and logged in.
 * On Windows it then registers a URL protocol handler for the redirect and asks the client to
 * start the token request, using a fresh state and the challenge derived from the caller's
 * verifier. It then listens on a one-off named pipe for the redirect URL and extracts the code
 * after checking error and state. A null at any step fails that attempt, and up to three attempts
 * are made.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;

namespace BranoTro.Evo.ConnectorRestLib.EvoIdentity;
public class BccAuthCodeRequester
{
    private const int MaxAttempts = 3;

    /// <summary>
    /// Passed unchanged to the token request as one space-separated string.
    /// </summary>
    private const string AuthScopes =
        "email openid evo.discovery evo.object evo.workspace offline_access";

    /// <summary>
    /// Returns the first non-null code, or null after three failed attempts. The same codeVerifier
    /// is used on every attempt, so the code it returns must be exchanged with that verifier.
    /// </summary>
    public static async Task<string?> RequestAuthCodeWithRetriesAsync(
        EvoEnvironment env,
        BccApiHandler bccApiHandler,
        string codeVerifier)
    {
        var logger = Logging.Factory.CreateLogger<BccAuthCodeRequester>();

        // Exceptions are not caught here, so a throw from the client state checks ends the loop at
        // once instead of using up an attempt.
        for (var i = 0; i < MaxAttempts; i++)
        {
            logger.LogInformation($"Requesting auth code. Attempt {i + 1} of {MaxAttempts}.");
            var result = await RequestAuthCodeAsync(env, bccApiHandler, codeVerifier);
            if (result == null)
            {
                logger.LogWarning($"Failed to get auth code. Attempt {i + 1} of {MaxAttempts}.");
                continue;
            }

            logger.LogInformation(
                $"Successfully received auth code. Attempt {i + 1} of {MaxAttempts}.");
            return result;
        }

        return null;
    }

    private static Task<string?> RequestAuthCodeAsync(
        EvoEnvironment env, BccApiHandler bccApiHandler, string codeVerifier)
    {
        // Task.Run moves the blocking mutex wait and the blocking wait on the inner task off the
        // caller's thread.
        return Task.Run(() => RequestAuthCode(env, bccApiHandler, codeVerifier));
    }

    private static string? RequestAuthCode(
        EvoEnvironment env, BccApiHandler bccApiHandler, string codeVerifier)
    {
        // Every process that uses this name shares the mutex, so only one of them runs the flow at
        // a time; the using statement disposes the handle after it is released.
        using var mutex = new Mutex(false, "AuthCodeRequestorMutex-9F45BD33-2A5A-4682-B3F4-3F86DF8DD54D");

        try
        {
            // A timeout returns null and lets the retry loop try again, so three timeouts add up
            // to about 60 seconds of waiting.
            if (!mutex.WaitOne(TimeSpan.FromSeconds(20)))
            {
                // Another process is already running the Token Request flow
                return null;
            }
        }
        catch (AbandonedMutexException)
        {
            // Another process is running the Token Request flow but terminated unexpectedly
            // We can safely continue, as a mutex is only used to prevent multiple user login prompts
        }

        try
        {
            // Blocks this pool thread until the whole flow finishes, so the mutex is released only
            // afterwards and by the thread that acquired it, as ReleaseMutex requires.
            return RequestAuthCode_Unsafe(env, bccApiHandler, codeVerifier).Result;
        }
        finally
        {
            // Also correct after an AbandonedMutexException, because an abandoned wait still
            // grants ownership to this thread.
            mutex.ReleaseMutex();
        }
    }

    private static async Task<string?> RequestAuthCode_Unsafe(
        EvoEnvironment env, BccApiHandler bccApiHandler, string codeVerifier)
    {
        // Throws before any registry write or token request if the client is not running, is too
        // old, or its login call fails.
        EnsureBCCInValidStateOrThrow(bccApiHandler);

        // A new random state each attempt, compared later with the state in the redirect URL.
        var state = AuthCodeGenerator.StateParameter();
        var codeChallenge = AuthCodeGenerator.CodeChallenge(codeVerifier);
        // A new GUID each attempt; the registry command is rewritten with it, so the handler opens
        // this attempt's pipe.
        var pipeName = "evoconnector_" + Guid.NewGuid();

        // Must run before the token request so the redirect launches the handler with this pipe
        // name. Only Windows has the registry; elsewhere the desktop connection client finds the
        // handler and the waiting pipe itself.
        if (OperatingSystem.IsWindows())
        {
            UpdateRegistry_Unsafe(env, pipeName);
        }

        var logger = Logging.Factory.CreateLogger<BccAuthCodeRequester>();

        logger.LogInformation("Initiating token request with BCC");
        // The code does not come back from this call; it arrives later through the redirect that
        // the client triggers.
        var result = BccApiInterop.CCApi_InitiateTokenRequest(
            bccApiHandler.ApiHandle,
            env.ClientId.Name,
            AuthScopes,
            env.RedirectUriBcc,
            codeChallenge,
            state);
        // On a non-success code the pipe is never opened and the attempt counts as failed.
        if (result != ApiErrorCodes.APIERR_SUCCESS)
        {
            logger.LogError($"Failed to initiate token request with BCC. Error code: {result}");
            return null;
        }

        logger.LogInformation("Token request successfully initiated with BCC");

        // The pipe server is created only after the request is initiated, and it waits 10 seconds
        // for the handler to connect.
        return await GetAuthCodeThroughNamedPipe(pipeName, state);
    }

    private static void UpdateRegistry_Unsafe(EvoEnvironment env, string pipeName)
    {
        // The redirect URI's scheme becomes the key name; for example, a scheme of myapp writes
        // Software\Classes\myapp under the current user.
        var redirectUri = new Uri(env.RedirectUriBcc);
        var protocol = redirectUri.Scheme;
        var protocolKeyPath = "Software\\Classes\\" + protocol;

        // The handler executable is expected in the same folder as this assembly.
        var assemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        if (assemblyLocation == null)
        {
            throw new Exception("Cannot find assembly's folder path");
        }

        var listenerExeLocation = Path.GetFullPath(
            Path.Combine(assemblyLocation, "BranoTro.Evo.AuthHandler.exe"));

        // https://learn.microsoft.com/en-us/previous-versions/windows/internet-explorer/ie-developer/platform-apis/aa767914(v=vs.85)
        var protocolKey = Registry.CurrentUser.CreateSubKey(protocolKeyPath);
        protocolKey.SetValue("", "URL:" + protocol);
        // The empty "URL Protocol" value is what marks the key as a URL protocol for Windows.
        protocolKey.SetValue("URL Protocol", "");

        var shellKey = protocolKey.CreateSubKey("shell");
        shellKey.SetValue("", "open");

        var openCommandKey = shellKey.CreateSubKey("open\\command");
        // Gives a command line of quoted handler path, quoted pipe name and quoted %1, where
        // Windows replaces %1 with the full redirect URL.
        openCommandKey.SetValue("", $"\"{listenerExeLocation}\" \"{pipeName}\" \"%1\"");
    }

    private static async Task<string?> GetAuthCodeThroughNamedPipe(string pipeName, string state)
    {
        var url = await GetUrlThroughNamedPipe(pipeName, state);
        var logger = Logging.Factory.CreateLogger<BccAuthCodeRequester>();
        if (url == null)
        {
            logger.LogError($"Failed to get URL through named pipe {pipeName}.");
            return null;
        }

        var split = url.Split('?');
        if (split.Length != 2)
        {
            logger.LogError(
                $"Received invalid URL through named pipe {pipeName}. Unexpected URL format.");
            return null;
        }

        var parsedQueryString = HttpUtility.ParseQueryString(split[1]);

        // The error is checked before the state, so a server error is logged even when the state
        // is absent.
        var error = parsedQueryString["error"];
        if (error != null)
        {
            logger.LogError(
                $"Received error in URL through named pipe {pipeName}. Error: {error}");
            return null;
        }

        // Must equal this attempt's state exactly; a missing state compares as null and fails too.
        if (parsedQueryString["state"] != state)
        {
            logger.LogError(
                $"Received invalid URL through named pipe {pipeName}. Unexpected state value.");
            return null;
        }

        logger.LogInformation(
            $"Successfully parsed auth code from URL through named pipe {pipeName}.");
        // Null if the query has no code parameter, which the retry loop treats as a failed
        // attempt.
        return parsedQueryString["code"];
    }

    private static async Task<string?> GetUrlThroughNamedPipe(string pipeName, string state)
    {
        var logger = Logging.Factory.CreateLogger<BccAuthCodeRequester>();
        logger.LogInformation($"Waiting for URL through named pipe {pipeName}.");
        string? readPayload = null;
        // The pipe only receives data; the handler process is the client that writes the URL.
        using (var server = new NamedPipeServerStream(pipeName, PipeDirection.In))
        {
            logger.LogInformation($"Waiting for connection on named pipe {pipeName}.");
            using (var cts = new CancellationTokenSource())
            {
                const int timeOutMilliseconds = 10000;
                // The 10-second limit covers only waiting for the handler to connect, not the read
                // that follows.
                cts.CancelAfter(timeOutMilliseconds);
                try
                {
                    await server.WaitForConnectionAsync(cts.Token);
                }
                catch (OperationCanceledException)
                {
                    logger.LogError(
                        $"Timed out while waiting for connection on named pipe {pipeName}.");
                    return null;
                }
            }

            logger.LogInformation($"Waiting to read URL through named pipe {pipeName}.");
            using (var sr = new StreamReader(server))
            {
                // Reads until the handler closes its end, with no timeout of its own.
                readPayload = await sr.ReadToEndAsync();
                logger.LogInformation($"Received URL through named pipe {pipeName}.");
            }
        }

        // May be an empty string if the handler closed without writing, which the '?' split then
        // rejects.
        return readPayload;
    }

    private static void EnsureBCCInValidStateOrThrow(BccApiHandler bccApiHandler)
    {
        // The checks run in this order and stop at the first one that throws.
        EnsureBccIsRunningOrThrow(bccApiHandler);
        EnsureBccVersionSupportedOrThrow(bccApiHandler);
        EnsureBCCLoginOrThrow(bccApiHandler);
    }

    private static void EnsureBccIsRunningOrThrow(BccApiHandler bccApiHandler)
    {
        BccApiInterop.CCApi_IsRunning(bccApiHandler.ApiHandle, out var isRunning);
        if (!isRunning)
        {
            throw new Exception(
                $"Bentley Connection Client is not running. Please start it and try again.");
        }
    }

    private static void EnsureBccVersionSupportedOrThrow(BccApiHandler bccApiHandler)
    {
        var bccVersion = BccApiInteropUtils.GetClientVersion(bccApiHandler.ApiHandle);
        // An unknown version, from a failed query, a length over 256 or unparsable text, skips the
        // check instead of throwing.
        if (bccVersion == null) return;

        // Only the major part is compared; if the minimum were 3, version 2.9 would throw and 3.0
        // would pass.
        if (bccVersion.Major < BccApiInterop.BCC_MIN_SUPPORTED_MAJOR_VERSION)
        {
            throw new Exception(
                $"Bentley Connection Client version {bccVersion} is not supported. " +
                $"Please update to the latest version and try again.");
        }
    }

    private static void EnsureBCCLoginOrThrow(BccApiHandler bccApiHandler)
    {
        const int SW_HIDE = 0;

        const int E_BCC_OPERATION_CANCELLED = -112;

        // Opens the login window hidden; success and the cancelled code both continue, and any
        // other code throws.
        var result = BccApiInterop.CCApi_ShowLoginWindow(bccApiHandler.ApiHandle, SW_HIDE);
        if (result != ApiErrorCodes.APIERR_SUCCESS && result != E_BCC_OPERATION_CANCELLED)
        {
            throw new Exception(
                $"Cannot login to Bentley Connection Client. " +
                $"Error code = {result}. Please try again.");
        }
    }
}
