/// <summary>
/// The power-ups a pickup or a bought object gives.
/// </summary>
public enum BonusType {
	NONE,
	SHIELD,
	INVISIBLE,
	MONEY,
	MULTIPLIER,
	SLOW
}
