namespace BranoTro.Evo.ConnectorRestLib.EvoIdentity
{
    /// <summary>
    /// Constant definitions for Evo Identity API RPC response codes.
    /// </summary>
    public static class ApiErrorCodes
    {
        /// <summary>
        /// Successful API call.
        /// </summary>
        public const int APIERR_SUCCESS = 0;

        /// <summary>
        /// The desktop client is not installed on this workstation.
        /// </summary>
        public const int APIERR_CLIENT_NOT_INSTALLED = -100;

        /// <summary>
        /// The desktop client is not running.
        /// </summary>
        public const int APIERR_CLIENT_NOT_RUNNING = -101;

        /// <summary>
        /// The user name / password combination are invalid.
        /// </summary>
        public const int APIERR_INVALID_USER_OR_PASSWORD = -102;

        /// <summary>
        /// An unhandled exception was generated.
        /// </summary>
        public const int APIERR_UNHANDLED_EXCEPTION = -103;

        /// <summary>
        /// An object was not found with the specified key.
        /// </summary>
        public const int APIERR_NOT_FOUND = -104;

        /// <summary>
        /// Just not logged in.
        /// </summary>
        public const int APIERR_NOT_LOGGED_IN = -105;

        /// <summary>
        /// An unknown error code was returned.
        /// </summary>
        public const int APIERR_UNKNOWN = -106;

        /// <summary>
        /// The user has not accepted the EULA.
        /// </summary>
        public const int APIERR_NOT_ACCEPTED_EULA = -107;

        /// <summary>
        /// Invalid argument(s) supplied to function.
        /// </summary>
        public const int APIERR_INVALID_ARGUMENT = -110;

        /// <summary>
        /// API call not currently supported.
        /// </summary>
        public const int APIERR_NOT_SUPPORTED = -111;

        /// <summary>
        /// You are already logged in.
        /// </summary>
        public const int APIERR_ALREADY_LOGGED_IN = -112;

        /// <summary>
        /// Installation folder not found for dependent plugin or native application.
        /// </summary>
        public const int APIERR_FOLDER_NOT_FOUND = -113;

        /// <summary>
        /// Something prevented the app/plugin from starting.
        /// </summary>
        public const int APIERR_UNABLE_TO_START_APP = -114;

        /// <summary>
        /// API version being used for communication is obsolete and the caller should switch to a newer version of the API.
        /// </summary>
        public const int APIERR_API_OBSOLETE = -115;

        /// <summary>
        /// The service is unavailable.
        /// </summary>
        public const int APIERR_SERVICE_UNAVAILABLE = -116;

        /// <summary>
        /// The user's email domain doesn't match their company's domain.
        /// </summary>
        public const int APIERR_USER_NOT_AFFILIATED = -117;

        /// <summary>
        /// The PreferencesSync Plugin was not found.
        /// </summary>
        public const int APIERR_PREFSYNC_PLUGIN_NOT_FOUND = -201;

        /// <summary>
        /// The PreferencesSync Plugin is not registered.
        /// </summary>
        public const int APIERR_PREFSYNC_APP_NOT_REGISTERED = -202;
    }

}
