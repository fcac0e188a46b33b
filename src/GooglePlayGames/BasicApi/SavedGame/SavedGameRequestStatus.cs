namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Result of a request to load or update a save game.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        /// <summary>
        /// The request was successful.
        /// </summary>
        Success = 1,

        /// <summary>
        /// The request timed out.
        /// </summary>
        TimeoutError = -1,

        /// <summary>
        /// An internal error occurred.
        /// </summary>
        InternalError = -2,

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
