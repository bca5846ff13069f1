using UnityEngine;

/// <summary>
/// Holds the state of the round: its mode, pause and game over. The gameplay calls GameOver when
/// the ball is lost or the goal is reached.
/// </summary>
public class GameManager : MonoSingleton<GameManager> {
	public UIManager uiManager;
	public Player player;

	private GameMode gameMode = GameMode.ENDLESS;
	private int star;
	private bool isPause = false;
	private bool isGameOver = false;

	public GameMode getGameMode () {
		return gameMode;
	}

	public void SetGameMode (GameMode mode, int star) {
		gameMode = mode;
		this.star = star;
	}

	public void GameStart () {
		RemoveAndReset ();
		GameData.Instance.AddPlayNum ();
	}

	public void Pause () {
		isPause = true;
		Time.timeScale = 0;
	}

	public void Resume () {
		isPause = false;
		Time.timeScale = 1;
	}

	public bool getGamePause () {
		return isPause;
	}

	public bool getGameOver () {
		return isGameOver;
	}

	/// <summary>
	/// An endless round outside version A ends on the level screen; the others on the game-over
	/// screen.
	/// </summary>
	public void GameOver (bool isComplete) {
		isGameOver = true;
		if (gameMode == GameMode.ENDLESS && !Platform.isVersionA ()) {
			uiManager.LevelGameOver ();
		} else {
			uiManager.GameOver (isComplete);
		}
	}

	public void Revive () {
		isGameOver = false;
	}

	/// <summary>
	/// Clears the ended round; the mode stays for UIManager.Restart to read.
	/// </summary>
	public void RemoveAndReset () {
		Resume ();
		isGameOver = false;
	}

	/// <summary>
	/// The next round, started from the home screen, is an endless one.
	/// </summary>
	public void Restart () {
		SetGameMode (GameMode.ENDLESS, 0);
	}

	public Player getPlayer () {
		return player;
	}
}
