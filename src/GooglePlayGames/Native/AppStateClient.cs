using GooglePlayGames.BasicApi;

namespace GooglePlayGames.Native
{
    /// <summary>
    /// The slot selects which stored state is read or written, and both calls report through the
    /// listener.
    /// </summary>
    internal interface AppStateClient
    {
        // kickoff a LoadState request and with a callback.
        void LoadState(int slot, OnStateLoadedListener listener);

        // kickoff a UpdateState request.
        void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
    }
}
