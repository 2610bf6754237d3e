using BranoTro.Evo.ConnectorRestLib;

using Microsoft.Extensions.Configuration;

using System.Reflection;

namespace BranoTro.Evo.Connector;

public static class Configuration
{
    /// <summary>
    /// The client id's UAT flag decides which of the two identity hosts is used.
    /// </summary>
    public static string GetIdHost(EvoEnvironment env) => env.ClientId.IsUat ? env.IdHost.Uat : env.IdHost.NonUat;

    /// <summary>
    /// Get the EvoEnvironment settings - these are the bits and pieces that might change depending
    /// on the product to which we're pointing.
    /// </summary>
    /// <param name="devFlag">If true, then grab settings for development.</param>
    /// <returns>The settings.</returns>
    public static EvoEnvironment EvoEnvironmentSettings(bool devFlag)
    {
        EvoEnvironment environment = new();
        var builder = new ConfigurationBuilder();
        string environmentName = devFlag ? "Development" : "Production";
        // The file is resolved next to the executing assembly, not the working directory, so the
        // Config folder must ship beside the binary.
        string mylocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)!;
        mylocation = Path.Join(mylocation, @"Config\evoenvironment." + environmentName + ".json");
        // The file is required, so a missing file throws here. Only the section named after
        // EvoEnvironment is bound; other sections are ignored.
        builder.AddJsonFile(mylocation, optional: false)
               .Build()
               .GetSection(nameof(EvoEnvironment))
               .Bind(environment);
        return environment;
    }
}
