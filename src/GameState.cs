/// <summary>
/// The two states of a running game: playing or paused.
/// </summary>
public enum GameState
{
	GamePlaying,
	GamePaused,
}
