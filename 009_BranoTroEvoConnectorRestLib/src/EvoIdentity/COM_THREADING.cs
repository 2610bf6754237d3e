namespace BranoTro.Evo.ConnectorRestLib.EvoIdentity
{
    /// <summary>
    /// The threading model by which the API can be instantiated with.
    /// </summary>
    public enum COM_THREADING : int
    {
        /// <summary>
        /// The native initialize call takes these raw values, so they must keep these exact
        /// numbers.
        /// </summary>
        COM_THREADING_Single = -1,
        COM_THREADING_Multi = 0
    }

    /// <summary>
    /// The events the desktop client can report.
    /// </summary>
    public enum EVENT_IDS : int
    {
        ///<summary>
        ///A user logged in.
        ///</summary>
        EVENT_LOGIN = 1,

        ///<summary>
        ///The desktop client is logging out.
        ///</summary>
        EVENT_LOGOUT = 2,

        /// <summary>
        /// The desktop client is starting up.
        /// </summary>
        EVENT_STARTUP = 3,

        /// <summary>
        /// The desktop client is shutting down.
        /// </summary>
        EVENT_SHUTDOWN = 4,

        /// <summary>
        /// An authentication service is available.
        /// </summary>
        EVENT_MAS_AVAILABLE = 5,
    }

    /// <summary>
    /// The native side holds this delegate, so the caller must keep the instance alive until it is
    /// removed, or the callback can be collected while still registered.
    /// </summary>
    public delegate void EventCallback(int eventId, string data);
}
