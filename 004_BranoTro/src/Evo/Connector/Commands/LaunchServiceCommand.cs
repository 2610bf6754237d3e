using System.CommandLine;
using System.CommandLine.Invocation;
using BranoTro.Evo.Connector.Services;
#if WINDOWS
using BranoTro.Evo.ConnectorGUI;
#endif
using BranoTro.Evo.ConnectorRestLib;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity.V2;
using BranoTro.Evo.WinApiUtils;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace BranoTro.Evo.Connector.Commands
{
    /// <summary>
    /// Command that starts the connector as a service to handle requests.
    /// </summary>
    internal class LaunchServiceCommand : Command
    {
        public LaunchServiceCommand() : base("launch-service", "Launches the app as a gRPC service.")
        {
            var clientIdOption = new Argument<string>("client-id", "Specifies the client id to be used when authorizing with Evo.");
                
            AddArgument(clientIdOption);
            
            var productionFlag = new Option<bool>(
                "--production",
                "Specifies if the production env config file should be used.");
            
            var portOption = new Option<int>(
                "--port",
                "Specifies the port the service will listen to.")
            {
                IsRequired = true
            };

            var isUatFlag = new Option<bool>(
		        "--uat",
		        getDefaultValue: () => false,
		        "Specifies if client id is uat or not");

            var clientVersion = new Option<string>(
                "--version",
                "Specifies the version (Major.Minor.Patch.Build) of the client process.")
            {
                IsRequired = true
            };
            
            var highDpiMode = new Option<DpiUtils.HighDpiMode>(
                "--high-dpi-mode",
                 "Specifies the high DPI mode to set for the process")
            {
                IsRequired = true
            };
            
            AddOption(isUatFlag);
            AddOption(productionFlag);
            AddOption(portOption);
            AddOption(clientVersion);
            AddOption(highDpiMode);
            
            // Symbols bind to Execute's parameters by position, so this order must match its
            // signature.
            this.SetHandler(Execute, productionFlag, portOption, clientIdOption, isUatFlag, clientVersion, highDpiMode);
        }

        private async Task Execute(bool productionFlag, int port, string clientId, bool isUat, string version, DpiUtils.HighDpiMode highDpiMode)
        {
            var log = Logging.Factory.CreateLogger<LaunchServiceCommand>();
            
            log.LogInformation("Starting Evo Connector...");
            
            log.LogInformation(
                $"Flags: " +
                $"--production {productionFlag}, " +
                $"--port {port}, " +
                $"client-id {clientId}, " +
                $"--uat {isUat}, " +
                $"--version {version}, " +
                $"--high-dpi-mode {highDpiMode}"
                );

            var builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                EnvironmentName = productionFlag ? Environments.Production : Environments.Development
            });
            
            builder.WebHost.UseKestrel().ConfigureKestrel(serverOptions =>
            {
                // Setup a HTTP/2 endpoint without TLS.
                serverOptions.ListenLocalhost(port, options =>
                {
                    // Without TLS, ALPN cannot negotiate the protocol, so the endpoint must be
                    // HTTP/2 only. Clients must use prior-knowledge HTTP/2, and HTTP/1.1 requests
                    // are rejected.
                    options.Protocols = HttpProtocols.Http2;
                });

                // Disable max request body; download and upload gRPC methods stream can be long.
                serverOptions.Limits.MaxRequestBodySize = null;
            }).UseUrls();
            
            var configFilePath = builder.Environment.ContentRootPath;
            // For example, --production gives "<content
            // root>\Config\evoenvironment.Production.json", otherwise
            // "evoenvironment.Development.json".
            configFilePath = System.IO.Path.Join(configFilePath, "Config", "evoenvironment." + builder.Environment.EnvironmentName + ".json");

            builder.Configuration.AddJsonFile(configFilePath, optional: true);
            // The factory runs once, on first resolution, and the overrides change the bound
            // object in place.
            builder.Services.AddSingleton<EvoEnvironment>(serviceProvider =>
            {
                var config = serviceProvider.GetRequiredService<IConfiguration>();
                
                // Load the environment configuration
                var env = config.GetSection("EvoEnvironment").Get<EvoEnvironment>();

                // The config file is optional, so a missing file or a missing "EvoEnvironment"
                // section fails here. That happens when EvoEnvironment is first resolved, not at
                // startup.
                ArgumentNullException.ThrowIfNull(env, nameof(env));

                // Override the ClientId/Version if provided
                if (!string.IsNullOrEmpty(clientId) && !string.IsNullOrEmpty(version))
                {
                    env.ClientId.Name = clientId;
                    env.ClientId.IsUat = isUat;
                    
                    var os = RuntimeInformation.OSDescription;
                    var osArchitecture = RuntimeInformation.OSArchitecture;

                    var osDescription = $"{os}; {osArchitecture}";
                    
                    env.UserAgent = $"{clientId.ToUpper()}/{version} ({osDescription})";
                }

                return env;
            });
            // Transient, so each resolution builds a new EvoHttpClient against the identity host.
            builder.Services.AddTransient(serviceProvider =>
            {
                var env = serviceProvider.GetRequiredService<EvoEnvironment>();

                var client = new EvoHttpClient(env);
                client.SetBaseAddress(Endpoints.EvoIdpHost(Configuration.GetIdHost(env)));
                
                return new OAuthHttpClient(Logging.Factory.CreateLogger<OAuthHttpClient>(), client, serviceProvider.GetRequiredService<EvoEnvironment>());
            });
            builder.Services.AddTransient(serviceProvider =>
            {
                var env = serviceProvider.GetRequiredService<EvoEnvironment>();
                var client = new EvoHttpClient(env);
                client.SetBaseAddress(Endpoints.EvoIdpHost(Configuration.GetIdHost(env)));
                 
                return new EntitlementsHttpClient(Logging.Factory.CreateLogger<EntitlementsHttpClient>(), client, serviceProvider.GetRequiredService<EvoEnvironment>());
            });
            
            // Scoped, so each gRPC call gets one Client with its own OAuth and entitlements
            // clients.
            builder.Services.AddScoped<IClient>(serviceProvider => new Client(
                serviceProvider.GetRequiredService<OAuthHttpClient>(),
                serviceProvider.GetRequiredService<EntitlementsHttpClient>(),
                serviceProvider.GetRequiredService<EvoEnvironment>()));
            
            // A singleton, so session state is shared by all calls for the life of the process.
            builder.Services.AddSingleton(serviceProvider =>
            {
                var environment = serviceProvider.GetRequiredService<EvoEnvironment>();
                return new UserSessionData(environment);
            });
            
            builder.Services.AddHttpClient();
            
            builder.Services.AddGrpc(options =>
            {
                // Null removes gRPC's default message size limits so large transfer payloads are
                // not rejected.
                options.MaxReceiveMessageSize = null;
                options.MaxSendMessageSize = null;
            });
            var app = builder.Build();

            // Map gRPC endpoints
            app.MapGrpcService<Services.EvoService>();

#if WINDOWS
            // Set the process high dpi mode
            var formsHighDpiMode = ToFormsHighDpiMode(highDpiMode);
            // Null for any value outside the five mapped modes.
            if (formsHighDpiMode.HasValue)
            {
                System.Windows.Forms.Application.SetHighDpiMode(formsHighDpiMode.Value);
            }
            
            // Process DPI awareness can be set only once, so the mode applied just above takes
            // precedence over the SystemAware call inside Initialize. SystemAware applies only
            // when no mode was mapped.
            ApplicationConfiguration.Initialize();
#endif
            // app.Run blocks until the host shuts down, so Execute completes only when the service
            // stops.
            await Task.Run(() => app.Run());
        }

#if WINDOWS
        private static System.Windows.Forms.HighDpiMode? ToFormsHighDpiMode(DpiUtils.HighDpiMode dpiMode)
        {
            return dpiMode switch
            {
                DpiUtils.HighDpiMode.DpiUnaware => System.Windows.Forms.HighDpiMode.DpiUnaware,
                DpiUtils.HighDpiMode.SystemAware => System.Windows.Forms.HighDpiMode.SystemAware,
                DpiUtils.HighDpiMode.PerMonitor => System.Windows.Forms.HighDpiMode.PerMonitor,
                DpiUtils.HighDpiMode.PerMonitorV2 => System.Windows.Forms.HighDpiMode.PerMonitorV2,
                DpiUtils.HighDpiMode.DpiUnawareGdiScaled => System.Windows.Forms.HighDpiMode.DpiUnawareGdiScaled,
                _ => null
            };
        }
#endif
    }
}
