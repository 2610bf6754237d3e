/*
 * Registers command implementations in a dependency injection container, resolves every registered
 * Command, attaches each to a root command, and lets System.CommandLine dispatch the process
 * arguments, returning its exit code.
 */
using BranoTro.Evo.Connector.Commands;
using Microsoft.Extensions.DependencyInjection;
using System.CommandLine;

public class Program
{
    private static ServiceProvider ConfigureServices(IServiceCollection services)
    {
        services.AddTransient<Command, LaunchServiceCommand>();

        return services.BuildServiceProvider();
    }

    public static async Task<int> Execute(string[] args)
    {
        var services = new ServiceCollection();
        // The using declaration keeps the provider alive until Execute returns, so resolved
        // commands stay usable while InvokeAsync runs.
        using var provider = ConfigureServices(services);
        var commands = provider.GetServices<Command>();

        var rootCommand = new RootCommand("Performs BranoTro.Evo.Connector's API calls and launches the gRPC service.");
        commands.ToList().ForEach(rootCommand.AddCommand);

        return await rootCommand.InvokeAsync(args);
    }

    private static async Task<int> Main(string[] args)
    {
        return await Execute(args);
    }
}
