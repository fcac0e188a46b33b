namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Result of displaying the game user interface.  Indicates why
    /// the UI was dismissed.
    /// </summary>
    public enum SelectUIStatus
    {
        /// <summary>
        /// A saved game was selected.
        /// </summary>
        SavedGameSelected = 1,

        /// <summary>
        /// The user dismissed the UI.
        /// </summary>
        UserClosedUI = 2,

        /// <summary>
        /// An internal error occurred.
        /// </summary>
        InternalError = -1,

        /// <summary>
        /// The user interface timed out.
        /// </summary>
        TimeoutError = -2,

        /// <summary>
        /// An authentication error occurred.  The user is not
        /// currently logged in.
        /// </summary>
        AuthenticationError = -3,

        /// <summary>
        /// The request had incorrect data.
        /// </summary>
        BadInputError = -4,
    }
}
