// Stand-in for UFE, the fighting engine: a plain replacement that keeps the state its calls set and
// answers from it. No fight is simulated: a match is its two fighters and its stage, running or
// paused, and the music and sound settings are kept, not played.
using UnityEngine;

public enum ButtonPress {
	None,
	Forward,
	Back,
	Up,
	Down,
	Button1,
	Button2,
	Button3,
	Button4,
	Button5
}

public class MoveInfo {
	public string description;
	public ButtonPress[] buttonSequence;
	public ButtonPress[] buttonExecution;
}

public class MoveSetData {
	public MoveInfo[] attackMoves;
}

public class Character {
	public string characterName;
	public int lifePoints;
	public int currentLifePoints;
	public MoveSetData[] moves;
}

public class Stage {
	public string stageName;
}

public class UFEConfig {
	public Character[] characters;
	public Stage[] stages;
	public Character player1Character;
	public Character player2Character;
	public Stage selectedStage;
}

public static class UFE {
	public static UFEConfig config;

	public static AudioClip music;
	public static float musicVolume;
	public static float soundFXVolume;
	public static bool musicOn;
	public static bool soundFXOn;
	public static bool[] cpu;

	public static bool gameRunning;
	static bool paused;
	public static Character player1;
	public static Character player2;
	public static Stage stage;

	/// <summary>The engine as it is at launch, with the game's config.</summary>
	public static void Init (UFEConfig gameConfig) {
		config = gameConfig;
		music = null;
		musicVolume = soundFXVolume = 1f;
		musicOn = soundFXOn = true;
		cpu = new bool[2];
		gameRunning = paused = false;
		player1 = player2 = null;
		stage = null;
	}

	public static void PlayMusic (AudioClip clip) {
		music = clip;
	}

	public static void SetMusicVolume (float volume) {
		musicVolume = volume;
	}

	public static void SetSoundFXVolume (float volume) {
		soundFXVolume = volume;
	}

	public static void SetMusic (bool on) {
		musicOn = on;
	}

	public static void SetSoundFX (bool on) {
		soundFXOn = on;
	}

	public static bool GetSoundFX () {
		return soundFXOn;
	}

	public static void SetCPU (int player, bool on) {
		cpu[player - 1] = on;
	}

	/// <summary>
	/// Starts a match with the config's two characters and selected stage. The fight camera is
	/// taken: solid background, behind and above the fighters, a narrower view.
	/// </summary>
	public static void StartGame () {
		player1 = config.player1Character;
		player2 = config.player2Character;
		stage = config.selectedStage;
		gameRunning = true;
		Camera.main.clearFlags = CameraClearFlags.SolidColor;
		Camera.main.transform.position = new Vector3 (0, 4, -10);
		Camera.main.transform.rotation = new Quaternion (0.1f, 0, 0, 0.995f);
		Camera.main.fieldOfView = 40f;
	}

	public static void EndGame () {
		gameRunning = false;
		player1 = player2 = null;
		stage = null;
	}

	public static void PauseGame (bool pause) {
		paused = pause;
	}

	public static bool isPaused () {
		return paused;
	}

	public static Character GetPlayer1 () {
		return player1;
	}
}
