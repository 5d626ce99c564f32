using UnityEngine;
using System;
using System.Collections;

// Base of a level's game flow: round state, pause, finish, saved progress.
public abstract class ZaltevikGameManager : MonoBehaviour {
	private static ZaltevikGameManager so_Instance = null;
	// only found: the game's subclass sits in the level scene
	public static ZaltevikGameManager instance {
		get {
			if (so_Instance == null) {
				so_Instance = FindObjectOfType(typeof(ZaltevikGameManager)) as ZaltevikGameManager;
			}
			return so_Instance;
		}
	}

	public enum GAME_MODE {
		RUNNING,
		BEFORE_END,
		END
	}
	public enum GAME_STATE {
		PLAYING,
		PAUSED
	}

	public static GAME_MODE gameMode;
	public static GAME_STATE gameState;
	public static int CURRENT_WORLD = 1, CURRENT_LEVEL = 1;
	public const int NB_LEVELS_BY_WORLD = 15;

	private int mNbStars;
	private float mStartTime;
	private bool mIsWon;

	public abstract void gameStart();
	public abstract void gameUpdate();
	public abstract void onGamePaused();
	public abstract void onGameUnPaused();

	protected void Start() {
		gameState = GAME_STATE.PLAYING;
		Time.timeScale = 1;
		mNbStars = 0;
		mIsWon = false;
		mStartTime = Time.time;
		gameStart();
	}

	protected void Update() {
		gameUpdate();
	}

	public void pauseGame() {
		gameState = GAME_STATE.PAUSED;
		Time.timeScale = 0;
		onGamePaused();
	}

	public void resumeGame() {
		gameState = GAME_STATE.PLAYING;
		Time.timeScale = 1;
		onGameUnPaused();
	}

	public void finishGameAndWin() {
		finishGame(true);
	}

	public void finishGameAndLose() {
		finishGame(false);
	}

	// only the first finish of a round counts
	private void finishGame(bool _win) {
		if (gameMode != GAME_MODE.RUNNING) {
			return;
		}
		gameMode = GAME_MODE.BEFORE_END;
		mIsWon = _win;
		if (_win) {
			PlayerPrefs.SetInt("STARS_" + CURRENT_WORLD + "_" + CURRENT_LEVEL, Math.Max(getLevelStars(CURRENT_WORLD, CURRENT_LEVEL), mNbStars));
			unlockNextLevel();
		}
		ZaltevikStatsManager.instance.StartSendLevelData(CURRENT_WORLD, CURRENT_LEVEL, mNbStars, Time.time - mStartTime, _win ? 1 : 0);
		StartCoroutine(endGame());
	}

	// the in-game GUI shows the popup once the mode is END
	private IEnumerator endGame() {
		yield return new WaitForSeconds(1);
		gameMode = GAME_MODE.END;
	}

	public bool isGameWon() {
		return mIsWon;
	}

	public int getNbStars() {
		return mNbStars;
	}

	public int addStar() {
		return ++mNbStars;
	}

	// highest unlocked level of the world
	public static int getMaxLevel(int _world) {
		return PlayerPrefs.GetInt("MAX_LEVEL_" + _world, 1);
	}

	// best stars of the level
	public static int getLevelStars(int _world, int _level) {
		return PlayerPrefs.GetInt("STARS_" + _world + "_" + _level, 0);
	}

	// after a world's last level the next world opens (its level 1 is open by default)
	public static void unlockNextLevel() {
		if (CURRENT_LEVEL < NB_LEVELS_BY_WORLD) {
			PlayerPrefs.SetInt("MAX_LEVEL_" + CURRENT_WORLD, Math.Max(getMaxLevel(CURRENT_WORLD), CURRENT_LEVEL + 1));
		} else {
			PlayerPrefs.SetInt("MAX_WORLD", Math.Max(PlayerPrefs.GetInt("MAX_WORLD", 0), CURRENT_WORLD + 1));
		}
	}

	public static void goToNextLevel() {
		if (CURRENT_LEVEL < NB_LEVELS_BY_WORLD) {
			CURRENT_LEVEL++;
		} else {
			CURRENT_WORLD++;
			CURRENT_LEVEL = 1;
		}
	}

	public static string getLevelName() {
		return "World" + CURRENT_WORLD + "Level" + CURRENT_LEVEL;
	}
}
