// Stand-in for the native installer engine that hosts the bootstrapper application. It keeps the
// engine variables, writes the engine log, reports the related bundles it is given as detected,
// plans whatever it is asked to, and applies its packages in order (the same list whatever the
// action; a layout copies nothing), stopping at the first that fails or when the application
// cancels. The native engine can't be had here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace WixToolset.BootstrapperApplicationApi
{
    /// <summary>A package of the chain and the HRESULT its execution ends with.</summary>
    public record Package(string Id, int Result);

    public sealed class Engine : IEngine
    {
        /// <summary>HRESULT_FROM_WIN32(ERROR_INSTALL_USEREXIT).</summary>
        const int UserCanceled = unchecked((int)0x80070642);

        readonly BootstrapperApplication application;
        readonly Dictionary<string, string> variables = new Dictionary<string, string>(StringComparer.Ordinal);

        public Engine(BootstrapperApplication application)
        {
            this.application = application;
        }

        /// <summary>The versions of the bundles of the same family found installed on this machine.</summary>
        public List<string> RelatedBundles { get; } = new List<string>();

        public List<Package> Packages { get; } = new List<Package>();

        public bool RestartRequired { get; set; }

        public void Log(LogLevel level, string message) => WriteLog(level == LogLevel.Error ? "e000" : "i000", message);

        public void Detect()
        {
            foreach (string version in RelatedBundles)
            {
                application.RaiseDetectRelatedBundle(new DetectRelatedBundleEventArgs(version));
            }
            application.RaiseDetectComplete(new DetectCompleteEventArgs(0));
        }

        public void Plan(LaunchAction action)
        {
            Log(LogLevel.Standard, "Plan begin, action: " + action);
            application.RaisePlanComplete(new PlanCompleteEventArgs(0));
        }

        public void Apply(IntPtr hwndParent)
        {
            application.RaiseApplyBegin();

            int status = 0;
            for (int i = 0; i < Packages.Count; i++)
            {
                Package package = Packages[i];
                var progress = new ProgressEventArgs(package.Id, (i + 1) * 100 / Packages.Count);
                application.RaiseProgress(progress);
                if (progress.Cancel)
                {
                    status = UserCanceled;
                    break;
                }

                WriteLog("i319", string.Format(CultureInfo.InvariantCulture, "Applied execute package: {0}, result: 0x{1:x}", package.Id, package.Result));
                if (package.Result < 0)
                {
                    status = package.Result;
                    break;
                }
            }

            application.RaiseApplyComplete(new ApplyCompleteEventArgs(status, status >= 0 && RestartRequired));
        }

        public void Quit(int exitCode) => Log(LogLevel.Standard, string.Format(CultureInfo.InvariantCulture, "Quit, exit code: 0x{0:x8}", exitCode));

        /// <summary>This stand-in shows no splash screen.</summary>
        public void CloseSplashScreen() { }

        public bool ContainsVariable(string name) => variables.ContainsKey(name);

        public string GetVariableString(string name) => variables[name];

        public void SetVariableString(string name, string value, bool formatted) => variables[name] = value;

        /// <summary>Writes one line of the engine log: process, thread, time, then the message id and text.</summary>
        void WriteLog(string messageId, string message)
        {
            string line = string.Format(CultureInfo.InvariantCulture, "[{0:X4}:{1:X4}][{2:yyyy-MM-ddTHH:mm:ss}]{3}: {4}",
                Environment.ProcessId, Environment.CurrentManagedThreadId, DateTime.Now, messageId, message);
            if (variables.TryGetValue("WixBundleLog", out string path) && !string.IsNullOrEmpty(path))
            {
                File.AppendAllText(path, line + Environment.NewLine);
            }
            else
            {
                Console.Error.WriteLine(line);
            }
        }
    }

    /// <summary>The command line the engine was started with.</summary>
    public sealed class Command : IBootstrapperCommand
    {
        public Command(LaunchAction action, Display display, string commandLine = "", string layoutDirectory = null)
        {
            Action = action;
            Display = display;
            CommandLine = commandLine;
            LayoutDirectory = layoutDirectory;
        }

        public LaunchAction Action { get; }
        public Display Display { get; }
        public string CommandLine { get; }
        public string LayoutDirectory { get; }

        /// <summary>Reads -quiet, -passive, -uninstall, -repair, -modify and -layout [folder].</summary>
        public static Command Parse(string[] args)
        {
            LaunchAction action = LaunchAction.Install;
            Display display = Display.Full;
            string layoutDirectory = null;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i].TrimStart('-', '/').ToLowerInvariant())
                {
                    case "quiet": display = Display.Quiet; break;
                    case "passive": display = Display.Passive; break;
                    case "uninstall": action = LaunchAction.Uninstall; break;
                    case "repair": action = LaunchAction.Repair; break;
                    case "modify": action = LaunchAction.Modify; break;
                    case "layout":
                        action = LaunchAction.Layout;
                        if (i + 1 < args.Length && !args[i + 1].StartsWith('-') && !args[i + 1].StartsWith('/'))
                        {
                            layoutDirectory = args[++i];
                        }
                        break;
                }
            }
            return new Command(action, display, string.Join(" ", args), layoutDirectory);
        }
    }

    public static class ManagedBootstrapperApplication
    {
        /// <summary>
        /// Hosts the application the way the engine does: creates it with the engine and the
        /// command line of this process, then runs it on a single-threaded apartment thread (a
        /// window needs one) until it returns.
        /// </summary>
        public static void Run(BootstrapperApplication application)
        {
            var engine = new Engine(application);
            // Each run gets its own log, named with its start time, as an engine's does.
            engine.SetVariableString("WixBundleLog", Path.Combine(Path.GetTempPath(), string.Format(CultureInfo.InvariantCulture, "Setup_{0:yyyyMMdd_HHmmss_fff}.log", DateTime.Now)), false);
            application.Create(engine, Command.Parse(Environment.GetCommandLineArgs().Skip(1).ToArray()));

            var thread = new Thread(application.Start);
            if (OperatingSystem.IsWindows())
            {
                thread.SetApartmentState(ApartmentState.STA);
            }
            thread.Start();
            thread.Join();
        }
    }
}
