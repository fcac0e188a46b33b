namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Callback for conflict resolution requests.
    /// </summary>
    public delegate void ConflictCallback(
                                IConflictResolver resolver,
                                  ISavedGameMetadata original,
                                  byte[] originalData,
                                  ISavedGameMetadata unmerged,
                                      byte[] unmergedData);
}
