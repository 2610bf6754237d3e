/*
 * Helpers for the setup UI. They start files and programs through the shell and run external
 * checker programs, turning output or exit codes into a CheckResult. They also read the 64-bit
 * registry and Program Files, validate paths, delete files and compare version strings. The
 * launch, open and check helpers log through IxtadorBA.Model.Engine, so they need Model to be set.
 * The checks block until the child process exits.
 */
using Ixtador.Setup.BA.View;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Controls;
using WixToolset.BootstrapperApplicationApi;

namespace Ixtador.Setup.BA
{
    /// <summary>
    /// Outcome of a check: checkStatus starts as NoConflict and details as null. ToString shows
    /// only the status, which is what the End log lines print.
    /// </summary>
    public class CheckResult
    {
        public CheckStatus checkStatus;
        /// <summary>
        /// The trusted-storage check stores the comma-joined block lines here as a string.
        /// </summary>
        public Object details;

        public CheckResult()
        {
            checkStatus = CheckStatus.NoConflict;
            details = null;
        }

        public override string ToString()
        {
            return checkStatus.ToString();
        }
    }

    public class Utility
    {
        // Launch an executable, file explorer will return immediately and continue to run afterwards
        public static void LaunchExe(string exePath, string args)
        {
            // A missing file is only logged. Shell execute starts the program without waiting, and
            // a Start failure propagates to the caller.
            if (File.Exists(exePath))
            {
                IxtadorBA.Model.Engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "LaunchExe: \"{0}\" {1}", exePath, args));
                Process.Start(new ProcessStartInfo(exePath, args) { UseShellExecute = true });
            }
            else
            {
                IxtadorBA.Model.Engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "LaunchExe: {0} does not exist", exePath));
            }

            IxtadorBA.Model.Engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "LaunchExe: End"));
        }

        /// <summary>
        /// Runs Bin\GeoLicense.exe /tscheck under installLocation, waits for it and parses its
        /// output. The result is Error when installLocation is null or the tool is missing. It is
        /// Conflict when a block between two lines starting with ---- holds text, and NoConflict
        /// otherwise. The exit code is logged but does not affect the status.
        /// </summary>
        public static CheckResult IxtadorTrustedStorageCheck(String installLocation)
        {
            IxtadorBA.Model.Engine.Log(LogLevel.Verbose, "IxtadorTrustedStorageCheck: Begin");

            if(installLocation == null)
            {
                IxtadorBA.Model.Engine.Log(LogLevel.Verbose, "IxtadorTrustedStorageCheck: installLocation=null");
            }
            else
            {
                IxtadorBA.Model.Engine.Log(LogLevel.Verbose, "IxtadorTrustedStorageCheck: installLocation=" + installLocation);
            }
            

            CheckResult result = new CheckResult();
            if (installLocation == null)
            {
                result.checkStatus = CheckStatus.Error;
                IxtadorBA.Model.Engine.Log(LogLevel.Verbose, "IxtadorTrustedStorageCheck: installLocation is null - can't run GeoLicense");
            }
            else
            {
                string binPath = Path.Combine(installLocation, "Bin");
                binPath = Path.Combine(binPath, "GeoLicense.exe");
                if (File.Exists(binPath))
                {
                    string args = "/tscheck";
                    IxtadorBA.Model.Engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "IxtadorTrustedStorageCheck: \"{0}\" {1}", binPath, args));

                    // Output is redirected, which requires UseShellExecute to be false.
                    Process proc = Process.Start(new ProcessStartInfo(binPath, args) { CreateNoWindow = true, UseShellExecute = false, RedirectStandardOutput = true });

                    // Reading all output before WaitForExit keeps the child from blocking on a
                    // full output pipe while this thread waits for it to exit.
                    String output = proc.StandardOutput.ReadToEnd();
                    proc.WaitForExit();

                    IxtadorBA.Model.Engine.Log(LogLevel.Verbose, output);
                    IxtadorBA.Model.Engine.Log(LogLevel.Verbose, String.Format(CultureInfo.CurrentCulture, "IxtadorTrustedStorageCheck: GeoLicense returned {0}", proc.ExitCode));

                    String pcsName = "";
                    // RemoveEmptyEntries drops blank lines, including the empty piece left between
                    // the two characters of a CRLF.
                    String[] lines = output.Split(new[] { "\r", "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                    // parse output, example:
                    //
                    // idle
                    // bind
                    // openStorage
                    //---- GeoLicenseService --- 
                    // PCS Server <server name>
                    //---!


                    bool inOutputBlock = false;
                    // The first line starting with ---- opens the block, and the next one ends the
                    // scan; lines in between are joined, each followed by a comma. For example,
                    // lines ----a, s1, s2, ----b give "s1,s2,". With no opening line, or nothing
                    // inside the block, the result is empty.
                    for (int lineNum = 0; lineNum < lines.Length; lineNum++)
                    {
                        string line = lines[lineNum];
                        if (line.StartsWith("----") && inOutputBlock == false)
                        {
                            inOutputBlock = true;
                        }
                        else if (line.StartsWith("----") & inOutputBlock)
                        {
                            inOutputBlock = false;
                            break;
                        }
                        else if (inOutputBlock)
                            pcsName = pcsName + line + ",";
                    }

                    result.details = pcsName;
                    // Any captured text, even a single line, counts as a conflict.
                    if (string.IsNullOrEmpty(pcsName))
                    {
                        result.checkStatus = CheckStatus.NoConflict;
                    }
                    else
                    {
                        result.checkStatus = CheckStatus.Conflict;
                    }
                }
                else
                {
                    result.checkStatus = CheckStatus.Error;
                    IxtadorBA.Model.Engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "IxtadorTrustedStorageCheck: GeoLicense.exe does not exist at {0}", binPath));
                }
            }

            IxtadorBA.Model.Engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "IxtadorTrustedStorageCheck: End ({0})", result));
            return result;
        }

        /// <summary>
        /// Runs checkerLocation with a maintenancecheck command and a reference date built from the
        /// three parts, then waits for it. Exit code 0 maps to NoConflict, 1 to Conflict and 2 to
        /// LicServerOld; any other code, or a missing file, gives Error.
        /// </summary>
        public static CheckResult IxtadorMaintenanceCheck(string checkerLocation, int versionBuildDay, int versionBuildMonth, int versionBuildYear)
        {
            IxtadorBA.Model.Engine.Log(LogLevel.Verbose, "IxtadorMaintenanceCheck: Begin");

            CheckResult result = new CheckResult();
            if (File.Exists(checkerLocation))
            {
                // Month and day are padded to two digits and the year is not, so year Y, month 3
                // and day 7 give /refdate:Y.0307.
                string args = string.Format(CultureInfo.CurrentCulture, "maintenancecheck /refdate:{0}.{1:D2}{2:D2}", versionBuildYear, versionBuildMonth, versionBuildDay);

                IxtadorBA.Model.Engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "IxtadorMaintenanceCheck: \"{0}\" {1}", checkerLocation, args));

                // The same pipe rule applies here: output is read to the end before waiting.
                Process proc = Process.Start(new ProcessStartInfo(checkerLocation, args) { CreateNoWindow = true, UseShellExecute = false, RedirectStandardOutput = true });

                String output = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();

                IxtadorBA.Model.Engine.Log(LogLevel.Verbose, output);
                IxtadorBA.Model.Engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "IxtadorMaintenanceCheck: maintenance checker binary returned {0}", proc.ExitCode));

                if (proc.ExitCode == 0)
                {
                    result.checkStatus = CheckStatus.NoConflict;
                }
                else if (proc.ExitCode == 1)
                {
                    result.checkStatus = CheckStatus.Conflict;
                }
                else if (proc.ExitCode == 2)
                {
                    result.checkStatus = CheckStatus.LicServerOld;
                }
                else
                {
                    result.checkStatus = CheckStatus.Error;
                }
            }
            else
            {
                result.checkStatus = CheckStatus.Error;
                IxtadorBA.Model.Engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "IxtadorMaintenanceCheck: maintenance checker binary does not exist at {0}", checkerLocation));
            }

            IxtadorBA.Model.Engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "IxtadorMaintenanceCheck: End ({0})", result));
            return result;
        }

        /// <summary>
        /// Fixed to true, so OSCompatibleWithPackage reduces to Environment.Is64BitOperatingSystem,
        /// and both registry roots below open the 64-bit view.
        /// </summary>
        private static bool Is64BitContent
        {
            get
            {
                return true;
            }
        }

        public static bool OSCompatibleWithPackage
        {
            get
            {
                return (!Is64BitContent || Environment.Is64BitOperatingSystem);
            }
        }

        /// <summary>
        /// Each get opens a new base key, which the caller owns and should dispose; with the 64-bit
        /// view, a 32-bit process reads the native hive rather than the redirected one.
        /// </summary>
        public static RegistryKey LocalMachine
        {
            get
            {
                return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Is64BitContent ? RegistryView.Registry64 : RegistryView.Registry32);
            }
        }

        public static RegistryKey CurrentUser
        {
            get
            {
                return RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, Is64BitContent ? RegistryView.Registry64 : RegistryView.Registry32);
            }
        }

        /// <summary>
        /// A 64-bit process gets its own Program Files folder. A 32-bit process on a 64-bit OS
        /// would get the x86 folder from GetFolderPath, so it reads ProgramW6432 for the 64-bit one
        /// instead.
        /// </summary>
        public static string ProgramFilesFolder
        {
            get
            {
                if (Environment.Is64BitProcess)
                {
                    return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                }
                else if (Is64BitContent && Environment.Is64BitOperatingSystem)
                {
                    return Environment.GetEnvironmentVariable("ProgramW6432");
                }

                return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            }
        }

        /// <summary>
        /// Overwrites output only when the key and value both exist and the value casts to T. A
        /// missing key or value, a failed open or a wrong type leave output unchanged; a DWORD read
        /// as string is one such wrong type.
        /// </summary>
        public static void RegSearch<T>(RegistryKey regRoot, string key, string name, ref T output)
        {
            try
            {
                RegistryKey regKey = regRoot.OpenSubKey(key);
                if (null != regKey)
                {
                    object value = regKey.GetValue(name);
                    if (null != value)
                    {
                        output = (T)value;
                    }
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Checks that GetFullPath accepts path and that the path is rooted. On failure, message
        /// gets the exception text or the localized PathNotRooted string; on success it is set to
        /// empty. For example, data\out fails as not rooted, while \out passes.
        /// </summary>
        public static bool IsPathValid(string path, ref string message)
        {
            try
            {
                System.IO.Path.GetFullPath(path);
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }

            if (!System.IO.Path.IsPathRooted(path))
            {
                message = IxtadorBA.GetLocalizedString("PathNotRooted");
                return false;
            }

            message = "";
            return true;
        }

        /// <summary>
        /// Opens fileName with its associated program through the shell; a missing file or any
        /// exception is only logged, so callers never see a failure.
        /// </summary>
        public static void OpenFile(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    IxtadorBA.Model.Engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "OpenFile: \"{0}\"", fileName));

                    Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
                }
                else
                {
                    IxtadorBA.Model.Engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "OpenFile: {0} does not exist", fileName));
                }
            }
            catch (Exception e)
            {
                IxtadorBA.Model.Engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "OpenFile: couldn't open {0}, {1}", fileName, e.Message));
            }
        }

        /// <summary>
        /// Returns true only if the file existed and was deleted; a missing file or a failed delete
        /// both give false without throwing.
        /// </summary>
        public static bool DeleteFile(string path)
        {
            bool deleted = false;
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                    deleted = true;
                }
            }
            catch (Exception)
            {
            }
            return deleted;
        }

        /// <summary>
        /// Compares installed against current numerically by component. An empty or null installed
        /// version gives NotInstalled, and unparsable input on either side gives ParseError. For
        /// example, 1.2.10 against 1.2.9 is NewerInstalled, and 1.2 against 1.2.0 is OlderInstalled
        /// because Version ranks a missing part lower.
        /// </summary>
        internal static VersionCompareResult CompareProductVersions(string installedVersion, string currentVersion)
        {
            if (string.IsNullOrEmpty(installedVersion))
            {
                return VersionCompareResult.NotInstalled;
            }

            try
            {
                Version installed = new Version(installedVersion);
                Version current = new Version(currentVersion);

                int cmp = installed.CompareTo(current);

                if (cmp == 0)
                {
                    return VersionCompareResult.SameVersion;
                }
                else
                {
                    return cmp > 0 ? VersionCompareResult.NewerInstalled : VersionCompareResult.OlderInstalled;
                }
            }
            catch (Exception)
            {
                return VersionCompareResult.ParseError;
            }
        }
    }
}
