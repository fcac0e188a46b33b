namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Different strategies for resolving conflicts
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// The original saved game is chosen based on totalTimePlayed.
        /// </summary>
        UseLongestPlaytime,

        /// <summary>
        /// The original saved game is chosen.
        /// </summary>
        UseOriginal,

        /// <summary>
        /// The unmerged saved game is chosen.
        /// </summary>
        UseUnmerged,
    }
}
