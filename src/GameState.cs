/// <summary>
/// Fight phases: Playing after PlayGame, Win or Lose at the end, and Start after quitting.
/// </summary>
public enum GameState {
	Start,
	Playing,
	Win,
	Lose
}
