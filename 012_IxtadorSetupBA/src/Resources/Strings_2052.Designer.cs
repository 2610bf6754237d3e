namespace Ixtador.Setup.BA.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings_2052 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings_2052() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixtador.Setup.BA.Resources.Strings-2052", typeof(Strings_2052).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I would like to share usage data about my installation of GeoStudio..
        /// </summary>
        public static string Analytics_Checkbox {
            get {
                return ResourceManager.GetString("Analytics_Checkbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Learn more about GeoStudio analytics..
        /// </summary>
        public static string Analytics_Link {
            get {
                return ResourceManager.GetString("Analytics_Link", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Cancel.
        /// </summary>
        public static string CancelCommand_Label {
            get {
                return ResourceManager.GetString("CancelCommand_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel the installation..
        /// </summary>
        public static string CancelCommand_ToolTip {
            get {
                return ResourceManager.GetString("CancelCommand_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Close.
        /// </summary>
        public static string CloseCommand_Label {
            get {
                return ResourceManager.GetString("CloseCommand_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close the bootstrapper..
        /// </summary>
        public static string CloseCommand_ToolTip {
            get {
                return ResourceManager.GetString("CloseCommand_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microsoft .Net Framework 4.8 is required and was not detected..
        /// </summary>
        public static string Failure_E310_Cause {
            get {
                return ResourceManager.GetString("Failure_E310_Cause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Install GeoStudio again after install Microsoft .Net Framework 4.8..
        /// </summary>
        public static string Failure_E310_Resolution {
            get {
                return ResourceManager.GetString("Failure_E310_Resolution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download Microsoft .Net Framework 4.8.
        /// </summary>
        public static string Failure_E310_ResolutionUrlLabel {
            get {
                return ResourceManager.GetString("Failure_E310_ResolutionUrlLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} {1} is already installed..
        /// </summary>
        public static string Failure_E313_Cause {
            get {
                return ResourceManager.GetString("Failure_E313_Cause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Install.
        /// </summary>
        public static string InstallCommand_Label {
            get {
                return ResourceManager.GetString("InstallCommand_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Install GeoStudio..
        /// </summary>
        public static string InstallCommand_ToolTip {
            get {
                return ResourceManager.GetString("InstallCommand_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Install to:.
        /// </summary>
        public static string InstallDir_Destination {
            get {
                return ResourceManager.GetString("InstallDir_Destination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set the GeoStudio install folder..
        /// </summary>
        public static string InstallDirCommand_ToolTip {
            get {
                return ResourceManager.GetString("InstallDirCommand_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GeoStudio has been successfully installed on your machine..
        /// </summary>
        public static string IVM_Applied_Install {
            get {
                return ResourceManager.GetString("IVM_Applied_Install", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GeoStudio has been successfully reinstalled on your machine..
        /// </summary>
        public static string IVM_Applied_Repair {
            get {
                return ResourceManager.GetString("IVM_Applied_Repair", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GeoStudio has been successfully uninstalled from your machine.
        ///
        ///The license for this version of GeoStudio has been successfully returned..
        /// </summary>
        public static string IVM_Applied_Uninstall {
            get {
                return ResourceManager.GetString("IVM_Applied_Uninstall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GeoStudio has been successfully modified on your machine..
        /// </summary>
        public static string IVM_Applied_UnknownAction {
            get {
                return ResourceManager.GetString("IVM_Applied_UnknownAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GeoStudio has been successfully updated on your machine.
        ///
        ///The license for the new version has been activated..
        /// </summary>
        public static string IVM_Applied_Update {
            get {
                return ResourceManager.GetString("IVM_Applied_Update", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are attempting to install GeoStudio {0} over newer version {1}. This installation is meant to reinstall an older version..
        /// </summary>
        public static string IVM_downgradeDescription_1 {
            get {
                return ResourceManager.GetString("IVM_downgradeDescription_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click cancel if you would like to upgrade existing GeoStudio {0}..
        /// </summary>
        public static string IVM_downgradeDescription_2 {
            get {
                return ResourceManager.GetString("IVM_downgradeDescription_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GeoStudio was not {0} because the operation was terminated. You can try to {0} GeoStudio again later..
        /// </summary>
        public static string IVM_Failed_Canceled {
            get {
                return ResourceManager.GetString("IVM_Failed_Canceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GeoStudio was not installed due to an unexpected error..
        /// </summary>
        public static string IVM_Failed_Install {
            get {
                return ResourceManager.GetString("IVM_Failed_Install", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GeoStudio was not reinstalled due to an unexpected error..
        /// </summary>
        public static string IVM_Failed_Repair {
            get {
                return ResourceManager.GetString("IVM_Failed_Repair", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GeoStudio was not {0} due to an unexpected error..
        /// </summary>
        public static string IVM_Failed_Unexpected {
            get {
                return ResourceManager.GetString("IVM_Failed_Unexpected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GeoStudio was not uninstalled due to an unexpected error..
        /// </summary>
        public static string IVM_Failed_Uninstall {
            get {
                return ResourceManager.GetString("IVM_Failed_Uninstall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GeoStudio was not modified due to an unexpected error..
        /// </summary>
        public static string IVM_Failed_UnknownAction {
            get {
                return ResourceManager.GetString("IVM_Failed_UnknownAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GeoStudio was not updated due to an unexpected error..
        /// </summary>
        public static string IVM_Failed_Update {
            get {
                return ResourceManager.GetString("IVM_Failed_Update", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click Finish to {0} and exit Bootstrapper.
        ///
        ///You can choose to launch GeoStudio MANAGER on exit. Use Launch to start GeoStudio MANAGER..
        /// </summary>
        public static string IVM_LaunchFolderDescription {
            get {
                return ResourceManager.GetString("IVM_LaunchFolderDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GeoStudio {0} requires .Net Core Desktop Runtime {1} x64. You must exit current version of GeoStudio before proceeding..
        /// </summary>
        public static string IVM_MaintenanceRequirementMessage {
            get {
                return ResourceManager.GetString("IVM_MaintenanceRequirementMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You currently have GeoStudio {0} installed on your machine. You may {1} the existing GeoStudio installation, or you may exit the installation program and choose not to {1}..
        /// </summary>
        public static string IVM_maintenanceWarningDescription {
            get {
                return ResourceManager.GetString("IVM_maintenanceWarningDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You currently have GeoStudio {0} installed on your machine. You may {1} the existing GeoStudio installation, or you may exit the installation program and choose not to {1}.
        ///
        ///You currently have installed third party software that is not compatible with this version of GeoStudio..
        /// </summary>
        public static string IVM_maintenanceWarningDescription_Conflict {
            get {
                return ResourceManager.GetString("IVM_maintenanceWarningDescription_Conflict", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You currently have GeoStudio {0} installed on your machine. You may {1} the existing GeoStudio installation, or you may exit the installation program and choose not to {1}.
        ///
        ///You currently have installed third party software that is not compatible with this version of GeoStudio.. Please remove the third party software and {1} again..
        /// </summary>
        public static string IVM_maintenanceWarningDescription_Error {
            get {
                return ResourceManager.GetString("IVM_maintenanceWarningDescription_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You currently have GeoStudio {0} installed on your machine. You may {1} the existing GeoStudio installation, or you may exit the installation program and choose not to {1}.
        ///
        ///You need to update your license server to the latest version. Click install button to install latest version of license server, and please install GeoStudio again once license server installation is complete..
        /// </summary>
        public static string IVM_maintenanceWarningDescription_LicServerOld {
            get {
                return ResourceManager.GetString("IVM_maintenanceWarningDescription_LicServerOld", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You currently have GeoStudio {0} installed on your machine. You may {1} the existing GeoStudio installation, or you may exit the installation program and choose not to {1}..
        /// </summary>
        public static string IVM_maintenanceWarningDescription_NoConflict {
            get {
                return ResourceManager.GetString("IVM_maintenanceWarningDescription_NoConflict", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You currently have third party software installed on your system that is not compatible with this version of GeoStudio {0}. You can {1} anyway, but third party software will continue to interfere with normal operation of GeoStudio..
        /// </summary>
        public static string IVM_tsWarningDescription {
            get {
                return ResourceManager.GetString("IVM_tsWarningDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You currently have third party software installed on your system that is not compatible with this version of GeoStudio {0}. You can {1} anyway, but third party software will continue to interfere with normal operation of GeoStudio..
        ///
        ///If you have command line applications, representation textures, ModelBuilder, or red / green 3D glasses installed, you must exit the setup, remove the third party software, and {1} again..
        /// </summary>
        public static string IVM_tsWarningDescription_Conflict {
            get {
                return ResourceManager.GetString("IVM_tsWarningDescription_Conflict", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to It was not possible to verify your system due to an unexpected error. Please see Microsoft Knowledge Base Articles 925336 and 927891..
        /// </summary>
        public static string IVM_tsWarningDescription_Error {
            get {
                return ResourceManager.GetString("IVM_tsWarningDescription_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You currently have third party software installed that will interfere with GeoStudio.  You must exit the setup, remove the third party software, and {0} again..
        /// </summary>
        public static string IVM_tsWarningDescription_NoConflict {
            get {
                return ResourceManager.GetString("IVM_tsWarningDescription_NoConflict", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This wizard will {0} GeoStudio {1} on your computer. Click Continue to {0} or Cancel to exit the wizard..
        /// </summary>
        public static string IVM_welcomeDescription_Install {
            get {
                return ResourceManager.GetString("IVM_welcomeDescription_Install", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This wizard will {0} GeoStudio {1} on your computer. Click Continue to {0} or Cancel to exit the wizard.
        ///
        ///Upgrade notice:
        ///1. Node and element numbers are different in this version of GeoStudio.
        ///2. Contour Settings cannot be loaded. The contour bands will be reset to previous versions default.
        ///3. Term loading for a Q/W function is different in this version of GeoStudio. Please use Term Loading Convert in the Load Definition window.
        ///4. Changes to SIGMA/W model:
        ///- A new SIGMA/W material model named Bounding Surface has been added.
        ///- Dilation is now specified as fraction of axial strain instead of radians.
        ///- Foundation function has been moved to Stage properties Sets menu.
        ///- Effective stress analysis using Constant Vo model has been replaced by Drained (Stable) analysis type.
        ///5. Changes to SEEP/W model:
        ///- Changes were made to equations definitions for Brooks and Corey 1964a, Brooks and Corey 1964b, Brooks and Corey 1980a and Brooks and Corey 1980b SWCC models. If you want to copy equations settings from previous model, please manually type values after a new model selected..
        /// </summary>
        public static string IVM_welcomeDescription_Upgrade {
            get {
                return ResourceManager.GetString("IVM_welcomeDescription_Upgrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _OK.
        /// </summary>
        public static string LanguageContinueCommand_Label {
            get {
                return ResourceManager.GetString("LanguageContinueCommand_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        public static string LanguageContinueCommand_ToolTip {
            get {
                return ResourceManager.GetString("LanguageContinueCommand_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Launch.
        /// </summary>
        public static string LaunchCommand_Label {
            get {
                return ResourceManager.GetString("LaunchCommand_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Launch GeoStudio..
        /// </summary>
        public static string LaunchCommand_ToolTip {
            get {
                return ResourceManager.GetString("LaunchCommand_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bentley GeoStudio website..
        /// </summary>
        public static string LaunchHomePageCommand_ToolTip {
            get {
                return ResourceManager.GetString("LaunchHomePageCommand_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I accept the terms of the General Software License Agreement.
        /// </summary>
        public static string LicenseAgreement_Checkbox {
            get {
                return ResourceManager.GetString("LicenseAgreement_Checkbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read the License Agreement..
        /// </summary>
        public static string LicenseAgreement_Link {
            get {
                return ResourceManager.GetString("LicenseAgreement_Link", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose a location to save setup log files. If the file name already exists, the new log file will be appended at the end of the existing file. Otherwise, a new file will be created..
        /// </summary>
        public static string LogFileCommand_Desc1 {
            get {
                return ResourceManager.GetString("LogFileCommand_Desc1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a log file..
        /// </summary>
        public static string LogFileCommand_Desc2 {
            get {
                return ResourceManager.GetString("LogFileCommand_Desc2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Log file.
        /// </summary>
        public static string LogFileCommand_Label {
            get {
                return ResourceManager.GetString("LogFileCommand_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to January.
        /// </summary>
        public static string LongMonthName_1 {
            get {
                return ResourceManager.GetString("LongMonthName_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to October.
        /// </summary>
        public static string LongMonthName_10 {
            get {
                return ResourceManager.GetString("LongMonthName_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to November.
        /// </summary>
        public static string LongMonthName_11 {
            get {
                return ResourceManager.GetString("LongMonthName_11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to December.
        /// </summary>
        public static string LongMonthName_12 {
            get {
                return ResourceManager.GetString("LongMonthName_12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to February.
        /// </summary>
        public static string LongMonthName_2 {
            get {
                return ResourceManager.GetString("LongMonthName_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to March.
        /// </summary>
        public static string LongMonthName_3 {
            get {
                return ResourceManager.GetString("LongMonthName_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to April.
        /// </summary>
        public static string LongMonthName_4 {
            get {
                return ResourceManager.GetString("LongMonthName_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to May.
        /// </summary>
        public static string LongMonthName_5 {
            get {
                return ResourceManager.GetString("LongMonthName_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to June.
        /// </summary>
        public static string LongMonthName_6 {
            get {
                return ResourceManager.GetString("LongMonthName_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to July.
        /// </summary>
        public static string LongMonthName_7 {
            get {
                return ResourceManager.GetString("LongMonthName_7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to August.
        /// </summary>
        public static string LongMonthName_8 {
            get {
                return ResourceManager.GetString("LongMonthName_8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to September.
        /// </summary>
        public static string LongMonthName_9 {
            get {
                return ResourceManager.GetString("LongMonthName_9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to For GeoStudio 2020 and newer, third party software is not longer required to install GeoStudio. Only red / green 3D glasses, ModelBuilder and command line applications will interfere with operation of GeoStudio..
        /// </summary>
        public static string MaintenanceWarning_Label {
            get {
                return ResourceManager.GetString("MaintenanceWarning_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup is not complete. If you exit now, the program will not be installed.
        ///
        ///You may run Setup again at another time to complete the installation..
        /// </summary>
        public static string Messagebox_CancelWarning {
            get {
                return ResourceManager.GetString("Messagebox_CancelWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Install folder is not valid..
        /// </summary>
        public static string Messagebox_InvalidInstallDir {
            get {
                return ResourceManager.GetString("Messagebox_InvalidInstallDir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to to.
        /// </summary>
        public static string Misc_To {
            get {
                return ResourceManager.GetString("Misc_To", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        public static string Misc_Version {
            get {
                return ResourceManager.GetString("Misc_Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a language. This selection also determines what user interface language will be installed with the instance and whether the new instance will be installed..
        /// </summary>
        public static string ModifyView_Message {
            get {
                return ResourceManager.GetString("ModifyView_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path.
        /// </summary>
        public static string Path {
            get {
                return ResourceManager.GetString("Path", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path is not valid..
        /// </summary>
        public static string PathNotRooted {
            get {
                return ResourceManager.GetString("PathNotRooted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uninstall _GeoStudio.
        /// </summary>
        public static string PreUninstallCommand_Label {
            get {
                return ResourceManager.GetString("PreUninstallCommand_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uninstall GeoStudio..
        /// </summary>
        public static string PreUninstallCommand_ToolTip {
            get {
                return ResourceManager.GetString("PreUninstallCommand_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Progress:.
        /// </summary>
        public static string ProgressView_ProgressLabel {
            get {
                return ResourceManager.GetString("ProgressView_ProgressLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This wizard is installing GeoStudio on your machine. Please stand by while the wizard installs the files. This may take several minutes..
        /// </summary>
        public static string PVM_ProgressDescription_Install {
            get {
                return ResourceManager.GetString("PVM_ProgressDescription_Install", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This wizard is reinstalling GeoStudio on your machine. Please stand by while the wizard reinstall the files. This may take several minutes..
        /// </summary>
        public static string PVM_ProgressDescription_Repair {
            get {
                return ResourceManager.GetString("PVM_ProgressDescription_Repair", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This wizard is uninstalling GeoStudio on your machine. Please stand by while the wizard uninstalls the files. This may take several minutes..
        /// </summary>
        public static string PVM_ProgressDescription_Uninstall {
            get {
                return ResourceManager.GetString("PVM_ProgressDescription_Uninstall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This wizard is modifying GeoStudio on your machine. Please stand by while the wizard modifies the files. This may take several minutes..
        /// </summary>
        public static string PVM_ProgressDescription_UnknownAction {
            get {
                return ResourceManager.GetString("PVM_ProgressDescription_UnknownAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This wizard is updating GeoStudio on your machine. Please stand by while the wizard updates the files. This may take several minutes..
        /// </summary>
        public static string PVM_ProgressDescription_Update {
            get {
                return ResourceManager.GetString("PVM_ProgressDescription_Update", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preparing….
        /// </summary>
        public static string PVM_StatusPreparing {
            get {
                return ResourceManager.GetString("PVM_StatusPreparing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repai_r.
        /// </summary>
        public static string RepairCommand_Label {
            get {
                return ResourceManager.GetString("RepairCommand_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reinstall GeoStudio..
        /// </summary>
        public static string RepairCommand_ToolTip {
            get {
                return ResourceManager.GetString("RepairCommand_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resta_rt.
        /// </summary>
        public static string RestartCommand_Label {
            get {
                return ResourceManager.GetString("RestartCommand_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart your system..
        /// </summary>
        public static string RestartCommand_ToolTip {
            get {
                return ResourceManager.GetString("RestartCommand_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows must be restarted to complete the installation of GeoStudio {0}. Please save your work, then restart your computer at your next convenient opportunity..
        /// </summary>
        public static string RestartDescription {
            get {
                return ResourceManager.GetString("RestartDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retur_n Licenses.
        /// </summary>
        public static string ReturnLicensesCommand_Label {
            get {
                return ResourceManager.GetString("ReturnLicensesCommand_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return currently checked out licenses for GeoStudio {0}..
        /// </summary>
        public static string ReturnLicensesCommand_ToolTip {
            get {
                return ResourceManager.GetString("ReturnLicensesCommand_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Language_.
        /// </summary>
        public static string SelectALanguage_Label {
            get {
                return ResourceManager.GetString("SelectALanguage_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change setup display language..
        /// </summary>
        public static string SelectALanguage_ToolTip {
            get {
                return ResourceManager.GetString("SelectALanguage_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GeoStudio Setup {0}.
        /// </summary>
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Try again.
        /// </summary>
        public static string TryAgainCommand_Label {
            get {
                return ResourceManager.GetString("TryAgainCommand_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Try the operation again..
        /// </summary>
        public static string TryAgainCommand_ToolTip {
            get {
                return ResourceManager.GetString("TryAgainCommand_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record_r.
        /// </summary>
        public static string TSConflict_Checkbox {
            get {
                return ResourceManager.GetString("TSConflict_Checkbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Third party compatibility status.
        /// </summary>
        public static string TSLabel_Status {
            get {
                return ResourceManager.GetString("TSLabel_Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Uninstall.
        /// </summary>
        public static string UninstallCommand_Label {
            get {
                return ResourceManager.GetString("UninstallCommand_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uninstall GeoStudio..
        /// </summary>
        public static string UninstallCommand_ToolTip {
            get {
                return ResourceManager.GetString("UninstallCommand_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Upgrade.
        /// </summary>
        public static string UpgradeCommand_Label {
            get {
                return ResourceManager.GetString("UpgradeCommand_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upgrade to this GeoStudio version..
        /// </summary>
        public static string UpgradeCommand_ToolTip {
            get {
                return ResourceManager.GetString("UpgradeCommand_ToolTip", resourceCulture);
            }
        }
    }
}
