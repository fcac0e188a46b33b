namespace GooglePlayGames
{
    /// <summary>
    /// Reports progress for the given id and calls back with the result.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
