/*
 * Holds the state of one setup run, built once from the engine, command and bootstrapper. Other
 * code fills in the planned action, the exit code and telemetry as setup proceeds. The setup log
 * path is fixed at construction, placed beside the engine log when that folder exists. Version is
 * read lazily from the running executable. LayoutDirectory is never stored here but goes straight
 * to the engine's layout variable.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Diagnostics;
using WixToolset.BootstrapperApplicationApi;

namespace Ixtador.Setup.BA
{
    /// <summary>
    /// Shared setup state. It is created once in Run and reached through IxtadorBA.Model.
    /// </summary>
    public class Model
    {
        Version version;
        string logFile;

        const string BurnBundleLayoutDirectoryVariable = "WixBundleLayoutDirectory";

        public Model(IxtadorBA bootstrapper, IEngine engine, IBootstrapperCommand command)
        {
            this.Bootstrapper = bootstrapper;
            this.Engine = engine;
            this.Command = command;
            this.Telemetry = new List<KeyValuePair<string, string>>();

            // Place IxtadorSetup log next to the main Burn log when possible so they sit in the same folder (logs-artifact).
            string logFolder = Path.GetTempPath();
            // The engine log's folder is used only if the variable is set, names a directory and
            // that directory exists; any exception keeps the temp folder.
            try
            {
                if (engine.ContainsVariable("WixBundleLog"))
                {
                    string burnLog = engine.GetVariableString("WixBundleLog");
                    if (!string.IsNullOrEmpty(burnLog))
                    {
                        string dir = Path.GetDirectoryName(burnLog);
                        if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir))
                        {
                            logFolder = dir;
                        }
                    }
                }
            }
            catch { }
            // The timestamp uses hh, a 12-hour clock, so 02:05:09 and 14:05:09 both give _020509.
            this.logFile = Path.Combine(
                logFolder,
                "GeoStudio Setup" + "__" + DateTime.Now.ToString("yyyyMMdd_hhmmss", CultureInfo.CurrentCulture) + ".txt");
        }

        public string LogFile => logFile;

        public IxtadorBA Bootstrapper { get; private set; }

        public IBootstrapperCommand Command { get; private set; }

        public IEngine Engine { get; private set; }

        public LaunchAction PlannedAction { get; set; }

        public List<KeyValuePair<string, string>> Telemetry { get; private set; }

        public int Result { get; set; }

        public Version Version
        {
            get
            {
                if (null == this.version)
                {
                    // Parsed once from the file version of the running process's executable; a
                    // missing or non-numeric version makes new Version throw here.
                    this.version = new Version(System.Diagnostics.FileVersionInfo.GetVersionInfo(Environment.ProcessPath).FileVersion);
                }

                return this.version;
            }
        }

        public string LayoutDirectory
        {
            get
            {
                // Returns null, not an empty string, when the engine has no such variable.
                if (!this.Engine.ContainsVariable(Model.BurnBundleLayoutDirectoryVariable))
                {
                    return null;
                }

                return this.Engine.GetVariableString(Model.BurnBundleLayoutDirectoryVariable);
            }

            set
            {
                this.Engine.SetVariableString(Model.BurnBundleLayoutDirectoryVariable, value, false);
            }
        }
    }
}
