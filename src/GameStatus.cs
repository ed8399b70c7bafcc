
// The level's states; LevelControl.Start steps one past the inspector value, so the order matters.
public enum GameStatus
{
    defaultStatus,
    Playing,
    Pause,
    Resume,
    Restart,
    Clear,
    Failed
}
