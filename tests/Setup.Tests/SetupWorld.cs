using System.Reflection;
using Ixtador.Setup.BA;
using WixToolset.BootstrapperApplicationApi;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Setup.Tests;

/// <summary>
/// What IxtadorBA.Run sets up before its window: the Model with the engine and the command. Run
/// itself needs WPF's dispatcher, so the Model is handed in as Run would.
/// </summary>
sealed class SetupWorld : IDisposable
{
    public readonly string Folder = Directory.CreateTempSubdirectory("setup-tests").FullName;
    public readonly IxtadorBA Application = new IxtadorBA();
    public readonly Engine Engine;
    public readonly Model Model;

    public SetupWorld(Display display = Display.Quiet, LaunchAction action = LaunchAction.Install, string bundleVersion = "26.1.0.1261")
    {
        Engine = new Engine(Application);
        Engine.SetVariableString("WixBundleLog", Path.Combine(Folder, "bundle.log"), false);
        Model = new Model(Application, Engine, new Command(action, display));
        // Model reads the bundle version from the running executable, which here is the test host.
        typeof(Model).GetField("version", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(Model, new Version(bundleVersion));
        typeof(IxtadorBA).GetProperty(nameof(IxtadorBA.Model))!.SetValue(null, Model);
    }

    /// <summary>Writes an executable shell script standing in for a checker program.</summary>
    public string WriteProgram(string relativePath, string script)
    {
        string path = Path.Combine(Folder, relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, "#!/bin/sh\n" + script + "\n");
        File.SetUnixFileMode(path, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        return path;
    }

    public void Dispose() => Directory.Delete(Folder, true);
}
