using System;
using System.Text.RegularExpressions;

namespace Ixtador.Setup.BA
{
	/// <summary>
	/// Helper for formatting the Bentley Connect Client (BCC) failure message shown on the InstallFailure page.
	/// When the bundle fails because BCC did not install (or an outdated version is installed),
	/// the page explains the cause and points the user at the offline installer download.
	/// </summary>
	internal static class BentleyConnectFailureHelper
	{
		// Matches log lines emitted when the BCC chain package returns a non-zero result.
		// '0x0' (any number of zeros) = success and must NOT match.
		private static readonly Regex FailedPattern_ = new Regex(
			@"\]i319:\s+Applied execute package:\s*BentleyConnect,\s*result:\s*0x(?!0+\b)[0-9a-fA-F]+",
			RegexOptions.Compiled);

		/// <summary>
		/// Only lines whose package result is nonzero count as failures; a null or empty line
		/// returns false before the regex runs.
		/// </summary>
		public static bool IsFailureLine(string logLine)
		{
			return !string.IsNullOrEmpty(logLine) && FailedPattern_.IsMatch(logLine);
		}

		public static FailureEntry BuildFailureEntry()
		{
			// Missing engine variables and lookup failures both come back as an empty string, so
			// whitespace checks below cover both.
			var required = GetEngineVariableSafe("ConnectClient_RequiredVersion");
			var installed = GetEngineVariableSafe("ConnectClient_InstalledVersion_x64");

			if (string.IsNullOrWhiteSpace(required))
			{
				required = IxtadorBA.GetLocalizedString("Failure_BentleyConnect_UnknownVersion");
			}

			// Distinguish between "not installed at all" and "installed but outdated"
			// so the user knows exactly what to do next.
			var installedDisplay = string.IsNullOrWhiteSpace(installed) ? null : installed;

			// Cause and Resolution are set as literal text with no keys, so their getters return
			// the formatted strings and do not look them up again.
			FailureEntry entry;
			entry = default;
			if (installedDisplay != null)
			{
				entry.Cause = string.Format(IxtadorBA.GetLocalizedString("Failure_BentleyConnect_Cause_Outdated"), installedDisplay);
			}
			else
			{
				entry.Cause = IxtadorBA.GetLocalizedString("Failure_BentleyConnect_Cause_Missing");
			}
			// The required version goes into placeholder {0}; when the engine gives none, the
			// localized unknown-version text is used instead.
			entry.Resolution = string.Format(IxtadorBA.GetLocalizedString("Failure_BentleyConnect_Resolution"), required);
			entry.ResolutionUrl = "https://aka.bentley.com/GeoStudio.url.OfflineInstaller";
			entry.ResolutionUrlLabelKey = "Failure_BentleyConnect_ResolutionUrlLabel";
			entry.ResolutionUrlVisible = true;

			IxtadorBA.DiagLog($"BentleyConnectFailureHelper: installed={installedDisplay ?? "(none)"}, required={required}");
			return entry;
		}

		/// <summary>
		/// Returns an empty string, never null, when the variable is absent or the engine throws;
		/// the exception is logged and not rethrown.
		/// </summary>
		private static string GetEngineVariableSafe(string name)
		{
			try
			{
				if (IxtadorBA.Model.Engine.ContainsVariable(name))
				{
					return IxtadorBA.Model.Engine.GetVariableString(name);
				}
			}
			catch (Exception ex)
			{
				IxtadorBA.DiagLog($"GetEngineVariableSafe({name}) EXCEPTION: {ex}");
			}
			return string.Empty;
		}
	}
}
