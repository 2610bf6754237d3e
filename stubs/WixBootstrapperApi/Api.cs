// Stand-in for the installer engine's bootstrapper application API. The real engine is a native
// host that loads the bootstrapper application; it can't be had here, so this folder holds only
// what 012 (Ixtador.Setup.BA) calls, written from those callers.
using System;

namespace WixToolset.BootstrapperApplicationApi
{
    public enum LaunchAction
    {
        Unknown,
        Layout,
        Uninstall,
        Install,
        Modify,
        Repair
    }

    public enum Display
    {
        Quiet,
        Passive,
        Full
    }

    public enum LogLevel
    {
        Standard,
        Verbose,
        Error
    }

    /// <summary>What the engine was started with.</summary>
    public interface IBootstrapperCommand
    {
        LaunchAction Action { get; }
        Display Display { get; }
        string CommandLine { get; }
        string LayoutDirectory { get; }
    }

    /// <summary>The calls the bootstrapper application makes into the engine.</summary>
    public interface IEngine
    {
        void Log(LogLevel level, string message);
        void Detect();
        void Plan(LaunchAction action);
        void Apply(IntPtr hwndParent);
        void Quit(int exitCode);
        void CloseSplashScreen();
        bool ContainsVariable(string name);
        string GetVariableString(string name);
        void SetVariableString(string name, string value, bool formatted);
    }

    public class CreateEventArgs : EventArgs
    {
        public CreateEventArgs(IEngine engine, IBootstrapperCommand command)
        {
            Engine = engine;
            Command = command;
        }

        public IEngine Engine { get; }
        public IBootstrapperCommand Command { get; }
    }

    /// <summary>Base of the events that end an engine phase with an HRESULT.</summary>
    public class StatusEventArgs : EventArgs
    {
        public StatusEventArgs(int status) => Status = status;

        public int Status { get; }
    }

    public class DetectRelatedBundleEventArgs : EventArgs
    {
        public DetectRelatedBundleEventArgs(string version) => Version = version;

        public string Version { get; }
    }

    public class DetectCompleteEventArgs : StatusEventArgs
    {
        public DetectCompleteEventArgs(int status) : base(status) { }
    }

    public class PlanCompleteEventArgs : StatusEventArgs
    {
        public PlanCompleteEventArgs(int status) : base(status) { }
    }

    public class ApplyCompleteEventArgs : StatusEventArgs
    {
        public ApplyCompleteEventArgs(int status, bool restartRequired) : base(status) => RestartRequired = restartRequired;

        public bool RestartRequired { get; }
    }

    /// <summary>Progress of the apply; setting Cancel asks the engine to stop.</summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(string packageId, int overallPercentage)
        {
            PackageId = packageId;
            OverallPercentage = overallPercentage;
        }

        public string PackageId { get; }
        public int OverallPercentage { get; }
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// The bootstrapper application the engine runs: it is created with the engine and the command,
    /// then runs, and gets the engine's detect, plan and apply events.
    /// </summary>
    public abstract class BootstrapperApplication
    {
        public event EventHandler<DetectRelatedBundleEventArgs> DetectRelatedBundle;
        public event EventHandler<DetectCompleteEventArgs> DetectComplete;
        public event EventHandler<PlanCompleteEventArgs> PlanComplete;
        public event EventHandler<EventArgs> ApplyBegin;
        public event EventHandler<ProgressEventArgs> Progress;
        public event EventHandler<ApplyCompleteEventArgs> ApplyComplete;

        protected virtual void OnCreate(CreateEventArgs args)
        {
        }

        protected abstract void Run();

        internal void Create(IEngine engine, IBootstrapperCommand command) => OnCreate(new CreateEventArgs(engine, command));

        internal void Start() => Run();

        internal void RaiseDetectRelatedBundle(DetectRelatedBundleEventArgs e) => DetectRelatedBundle?.Invoke(this, e);
        internal void RaiseDetectComplete(DetectCompleteEventArgs e) => DetectComplete?.Invoke(this, e);
        internal void RaisePlanComplete(PlanCompleteEventArgs e) => PlanComplete?.Invoke(this, e);
        internal void RaiseApplyBegin() => ApplyBegin?.Invoke(this, EventArgs.Empty);
        internal void RaiseProgress(ProgressEventArgs e) => Progress?.Invoke(this, e);
        internal void RaiseApplyComplete(ApplyCompleteEventArgs e) => ApplyComplete?.Invoke(this, e);
    }
}
