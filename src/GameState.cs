/// <summary>
/// Three game states, then Total, whose value 3 equals their count.
/// </summary>
public enum GameState
{
    Playing,
    Paused,
    ControlsHelp,
    Total
}
