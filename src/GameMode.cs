/// <summary>
/// ENDLESS is the main run; challenge modes count from 1, so ChallengesRoot.level is indexed by
/// mode - 1.
/// </summary>
public enum GameMode {
	ENDLESS,
	REDBALL
}
