/// <summary>
/// Where a run stands: NONE on the menu and game-over screen, INIT for the one frame that starts play,
/// PLAY while the whale swims, LOSE from the hit until the game-over screen.
/// </summary>
public enum GameState {
	NONE,
	INIT,
	PLAY,
	LOSE
}
