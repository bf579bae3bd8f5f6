/// <summary>
/// Inputs of the game's state machine. Each value equals the GameManager.GameStateID of the state
/// it leads to, so GameManager.StateInput(GameStateID) reaches the state of that ID; TUTORIAL (12)
/// has no input.
/// </summary>
public enum StateInputID
{
	MENU = 0,
	SS_FIGHTING = 1,
	SS_MEGAPUNCH = 2,
	SS_CORNER = 3,
	SS_ROUND = 4,
	SS_KO = 5,
	SS_HP_ZERO = 6,
	SS_DECFORCE = 7,
	SS_REFEREE = 8,
	SS_GAME_OVER = 9,
	SS_GAME_WIN = 10,
	SS_GAME_DRAW = 11,
	SS_MEGAPUNCH_READY = 13,
	SS_ENEMY_REGEN = 14,
}
