namespace GooglePlayGames.BasicApi.SavedGame
{
    using System;

    /// <summary>
    /// Metadata about a saved game.
    /// </summary>
    public interface ISavedGameMetadata
    {
        /// <summary>
        /// Gets a value indicating whether the saved game is open.
        /// A saved game is open if it has been opened or created
        /// by the caller but not yet closed.
        /// </summary>
        /// <value>True if the saved game is open, false otherwise.</value>
        bool IsOpen { get; }

        /// <summary>
        /// Gets the filename of the saved game.
        /// The filename identifies the saved game. 
        /// </summary>
        /// <value>The filename of the saved game.</value>
        string Filename { get; }

        /// <summary>
        /// Gets the description of the saved game.
        /// This can be provided by the caller.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; }

        /// <summary>
        /// Gets the URL of the cover image for this game.
        /// </summary>
        /// <value>The URL of the cover image.</value>
        string CoverImageURL { get; }

        /// <summary>
        /// Gets the total time played on the saved game.
        /// </summary>
        /// <value>The total amount of time played on the saved game.</value>
        System.TimeSpan TotalTimePlayed { get; }

        /// <summary>
        /// Gets the last time the saved game was modified.
        /// </summary>
        /// <value>The time of the last modification.</value>
        System.DateTime LastModifiedTimestamp { get; }
    }
}
