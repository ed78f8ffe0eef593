/// <summary>
/// State of a stage scene, kept by GameController.
/// </summary>
public enum GameState
{
    Init,
    Start,
    Story,
    Play,
    Clear,
    Dead
}
