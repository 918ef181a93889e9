namespace Go
{
    /// <summary>
    /// The pause menu's entries, in the order of its menuItems.
    /// </summary>
    enum PauseMenuEntry
    {
        ResumeGame,
        GameOptions,
        HowToPlay,
        QuitGame
    }
}
