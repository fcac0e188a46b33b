namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// The resolver used by <c>ConflictCallback</c>.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// Selects the given metadata as the resolution.
        /// </summary>
        /// <param name="chosenMetadata">Chosen metadata.</param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }
}
