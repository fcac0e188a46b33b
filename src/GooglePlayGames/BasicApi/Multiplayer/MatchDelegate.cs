namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Callback to use for when the Match is changed.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
