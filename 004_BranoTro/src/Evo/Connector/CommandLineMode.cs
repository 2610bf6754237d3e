/*
 * Parses the process command line into fourteen typed options and starts the connector server with
 * their values. Each option is declared, added to a root command, then bound by position to the
 * handler's parameters. The handler forwards them to Server.Start together with the localhost
 * address and port given to the constructor. Parsing and the handler call both happen inside the
 * constructor, through Invoke at its end.
 */
using System.CommandLine;

using Server = BranoTro.EvoWrapper.Application.Server;

namespace BranoTro.Evo.Connector;

/// <summary>
/// Launch the Evo Connector in Command Line mode
/// </summary>
public class CommandLineMode
{
    /// <summary>
    /// Launch the Evo Connector in Command Line mode
    /// </summary>
    /// <param name="localhost4">Url for localhost</param>
    /// <param name="localhost4port">Port for localhost</param>
    public CommandLineMode(string localhost4, string localhost4port)
    {
        // Declared without a default, so when the flag is absent the handler receives null for the
        // server mode.
        var serverMode = new Option<string>("--serverMode", "Server mode security : Insecure, InsecureLocalhost or Secure");
        var enableSwaggerUI = new Option<bool>(name: "--enableSwaggerUI", getDefaultValue: () => false, description: "Enable the web Swagger UI");
        // The integer options default to -1 when their flag is absent; minApiKeySize, port and
        // httpPort share this default and pass it on unchanged.
        var minApiKeySize = new Option<int>(name: "--minApiKeySize", getDefaultValue: () => -1, description: "MinApiKeySize");
        var apiKeys = new Option<string>(name: "--apiKeys", getDefaultValue: () => string.Empty, description: "comma separated API Keys");
        var port = new Option<int>(name: "--port", getDefaultValue: () => -1, description: "Port for grpc/gprc-web connection");
        var httpPort = new Option<int>(name: "--httpPort", getDefaultValue: () => -1, description: "Port for swgger UI API connection");
        // Defaults to true, so turning device mode off takes an explicit value such as --device
        // false; --encode and --export follow the same rule.
        var deviceMode = new Option<bool>(name: "--device", getDefaultValue: () => true, description: "MiningApp device name");
        var blockOperation = new Option<bool>(name: "--block", getDefaultValue: () => false, description: "Block model operation");
        var blockServiceOperation = new Option<bool>(name: "--blockservice", getDefaultValue: () => false, description: "Block service model operation");
        var accountSource = new Option<string?>(
            name: "--accountSource",
            getDefaultValue: () => null,
            description: "Name of the EVO user account");
        var authorizationCode = new Option<string?>(
            name: "--authorizationCode",
            getDefaultValue: () => null,
            description: "EVO authorization code");
        var oidcToken = new Option<string?>(
            name: "--oidcToken",
            getDefaultValue: () => null,
            description: "Keycloak authentication OIDC Token");
        var isEncode = new Option<bool>(name: "--encode", getDefaultValue: () => true, description: "Encode mode");
        var isExportToMunicate = new Option<bool>(name: "--export", getDefaultValue: () => true, description: "Export block model to Municate mode");

        var rootCommand = new RootCommand("Connector between Municate and the Bentley Evo application") {
            serverMode,
            enableSwaggerUI,
            minApiKeySize,
            apiKeys,
            port,
            httpPort,
            deviceMode,
            blockOperation,
            blockServiceOperation,
            accountSource,
            authorizationCode,
            oidcToken,
            isEncode,
            isExportToMunicate,
        };

        // The lambda parameters receive values in the order the option symbols are listed after
        // it, so both lists must keep the same order; swapping two options of the same type would
        // silently swap their values.
        rootCommand.SetHandler((serverMode, enableSwaggerUI, minApiKeySize, apiKeys, port, httpPort, deviceMode, blockOperation, blockServiceOperation, accountSource, authorizationCode, oidcToken, isEncode, isExportToMunicate) =>
            {
                Server.Start(new string[]{ "--urls" , $"http://{localhost4}:{port}" },
                    localhost4,
                    localhost4port,
                    serverMode,
                    enableSwaggerUI,
                    minApiKeySize,
                    apiKeys,
                    port,
                    httpPort,
                    deviceMode,
                    blockOperation,
                    blockServiceOperation,
                    accountSource,
                    authorizationCode,
                    oidcToken,
                    -1,
                    isEncode,
                    isExportToMunicate);
            },
        serverMode, enableSwaggerUI, minApiKeySize, apiKeys, port, httpPort, deviceMode, blockOperation, blockServiceOperation, accountSource, authorizationCode, oidcToken, isEncode, isExportToMunicate);
        // GetCommandLineArgs returns the executable path first, so it is skipped and only the
        // user's arguments reach the parser.
        rootCommand.Invoke(Environment.GetCommandLineArgs().Skip(1).ToArray());
    }
}
