/*
 * Drives the menu and in-match interface of a fighting game built on UFE. It switches panels and
 * canvases on and off, keeps three audio toggles saved in PlayerPrefs, and passes the chosen
 * characters and stage to UFE before starting a match. A match is set up in MatchButtonClick,
 * which stores the mode and rebinds the fight button to StartCampaign, StartSurvival or
 * StartWarmUp; each of those checks the stored mode again before starting. During a match,
 * PauseGame, ResumeGame and OpenCombosPanelButtonClick pause UFE and disable the touch controls
 * together. The end-of-match buttons end the game, clear the event script's running flag and
 * return the main camera to the menu pose.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every public method here is a UI button or panel handler. Saved character indexes and the unlock
/// count are stored as integers and read back by integer division by 9869, which truncates, so a
/// stored 19738 yields 2.
/// </summary>
public class UpdateUIScript : MonoBehaviour {

	/// <summary>
	/// The menu canvas. It is hidden while a match runs and shown again by every handler that
	/// leaves a match.
	/// </summary>
	public GameObject uICanvas;

	public GameObject mainMenuPanel;
	public GameObject mainMenuButtonsPanel;

	public Button quitButton;
	public Button settingsButton;
	public GameObject settingsPanel;

	/// <summary>
	/// Each audio toggle has two images, one here in settings and one among the PCP_ fields on the
	/// pause panel. Every toggle handler sets both, so the two panels always show the same state.
	/// </summary>
	public Image soundButtonImage;
	public Image sFXButtonImage;
	public Image musicButtonImage;

	public GameObject infoPanel;
	public Text infoText;

	public GameObject characterSelectionMenuPanel;
	public Button fightButton;
	public Text characterNameText;
	public Button BackMMFromCSMPButton;

	public GameObject newCharacterUnlockedPanel;

	public RawImage NCU_PanelBGRawImage;
	public Text NCU_CharacterNameText;
	public Text NCU_TapToContinueText;
	public Text NCU_HeroUnlockedText;

	public GameObject lastCharacterUnlockedPanel;

	public GameObject inGameUICanvas;
	public GameObject inGamePanel;
	public GameObject pausePanel;

	public Image PCP_SoundButtonImage;
	public Image PCP_SFXButtonImage;
	public Image PCP_MusicButtonImage;

	public GameObject campaignGameOverPanel;

	public GameObject survivalGameOverPanel;

	public GameObject survivalCompletePanel;

	public GameObject campaignNotFirstCompletePanel;

	public GameObject combosPanel;
	public GameObject combos3xItem;
	public Transform combosItemListContent;
	public Text comboCharacterNameText;

	public Text InGameGameModeText;

	public Button inGameCombosButton;

	public Image pauseButtonImage;

	public Text noComboText;

	public GameObject mainMenuGOs;
	public GameObject characterSelectionMenuGOS;

	/// <summary>
	/// Holds the TouchController. Its first stick and all its touch zones are disabled whenever the
	/// game is paused and enabled again on resume.
	/// </summary>
	public GameObject controlFreakGO;

	/// <summary>
	/// The camera pose used by the menus. Leaving a match copies its position and rotation back
	/// onto Camera.main.
	/// </summary>
	public Transform UICameraTransformGO;

	public Sprite soundOnSprite;
	public Sprite soundOffSprite;
	public Sprite closeIconSprite;
	public Sprite backIconSprite;
	public Sprite mainMenuSprite;
	public Sprite settingsSprite;

	public Texture[] characterBigPortrailSpriteArray;
	public Sprite[] joyStickSpriteArray;
	public Texture[] attackButtonsTextureArray;

	public Sprite pauseSprite;
	public Sprite playSprite;

	public Color[] NCU_PanelBGRawImageColorArray;
	public Color[] NCU_PanelTextColorArray;

	public Material[] stageSkyboxArray;

	public SwipeCharacterSelect scs;

	/// <summary>
	/// Shared with the event script. Handlers that leave a match clear its isRunning flag and hide
	/// its heartbeat audio object.
	/// </summary>
	public UpdateEventScript ues;

	public int UnlockedCharacterCount;

	public AudioClip mainMenuAudioClip;

	public AudioSource ButtonClickAudioSource;
	public AudioClip ButtonClickAudioClip;

	void Start() {
		// The touch controls are hidden on the menu. They are reactivated somewhere outside this
		// class when a match starts.
		controlFreakGO.SetActive (false);

		UFE.PlayMusic(mainMenuAudioClip);
		UFE.SetMusicVolume (0.3f);

		UFE.SetSoundFXVolume (0.6f);

		// PlayerPrefs.GetInt returns 0 for a missing key, so a first launch counts as unmuted. A
		// stored value other than 0 or 1 matches neither branch and leaves the prefab sprites and
		// the current volume as they are.
		if (PlayerPrefs.GetInt ("MuteOn0Off1") == 0) {
			soundButtonImage.sprite = soundOnSprite;
			PCP_SoundButtonImage.sprite = soundOnSprite;
			// The master mute works through AudioListener.volume, which silences everything. The
			// SFX and music toggles below go through UFE instead.
			AudioListener.volume = 1f;
		} else if (PlayerPrefs.GetInt ("MuteOn0Off1") == 1) {
			soundButtonImage.sprite = soundOffSprite;
			PCP_SoundButtonImage.sprite = soundOffSprite;
			AudioListener.volume = 0;
		}
		if (PlayerPrefs.GetInt ("MuteSFXOn0Off1") == 0) {
			sFXButtonImage.sprite = soundOnSprite;
			PCP_SFXButtonImage.sprite = soundOnSprite;
			UFE.SetSoundFX(true);
		} else if (PlayerPrefs.GetInt ("MuteSFXOn0Off1") == 1) {
			sFXButtonImage.sprite = soundOffSprite;
			PCP_SFXButtonImage.sprite = soundOffSprite;
			UFE.SetSoundFX(false);
		}
		if (PlayerPrefs.GetInt ("MuteMusicOn0Off1") == 0) {
			musicButtonImage.sprite = soundOnSprite;
			PCP_MusicButtonImage.sprite = soundOnSprite;
			UFE.SetMusic(true);
		} else if (PlayerPrefs.GetInt ("MuteMusicOn0Off1") == 1) {
			musicButtonImage.sprite = soundOffSprite;
			PCP_MusicButtonImage.sprite = soundOffSprite;
			UFE.SetMusic(false);
		}
	}

	void Update () {
		// Runs every frame while the character selection panel is open and forces the back button
		// to the back icon.
		if (characterSelectionMenuPanel.activeSelf) {
			BackMMFromCSMPButton.GetComponent<Image>().sprite = backIconSprite;
		}
	}

	public void LogoButtonClick(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplegames.justfight");
	}

	public void QuitButtonClick(){
		Application.Quit ();
	}

	public void SettingsButtonClick(){
		// A three-way switch based on which panel is visible. Buttons lead to settings, settings
		// lead back to buttons, and an open info panel is closed.
		if (mainMenuButtonsPanel.activeSelf) {
			mainMenuButtonsPanel.SetActive (false);
			settingsPanel.SetActive (true);
			settingsButton.GetComponent<Image> ().sprite = mainMenuSprite;

		} else if (settingsPanel.activeSelf) {
			mainMenuButtonsPanel.SetActive (true);
			settingsPanel.SetActive (false);
			settingsButton.GetComponent<Image> ().sprite = settingsSprite;
			quitButton.gameObject.SetActive (true);
			quitButton.GetComponent<Image> ().sprite = closeIconSprite;
			// RemoveAllListeners runs before AddListener so that repeated trips through settings
			// leave exactly one runtime QuitButtonClick listener. Listeners assigned in the
			// Inspector are not removed by this call.
			quitButton.onClick.RemoveAllListeners ();
			quitButton.onClick.AddListener (delegate {
				QuitButtonClick();
			});
		} else if (infoPanel.activeSelf) {
			CloseInfoPanel ();
		}
	}

	/// <summary>
	/// Returns from the info panel opened by a blocked Survival request. It restores the main
	/// buttons and the settings and quit icons, and rebinds quit the same way the settings branch
	/// does.
	/// </summary>
	public void CloseInfoPanel(){
		infoPanel.SetActive(false);
		mainMenuButtonsPanel.SetActive (true);
		settingsButton.GetComponent<Image> ().sprite = settingsSprite;
		quitButton.GetComponent<Image> ().sprite = closeIconSprite;
		quitButton.onClick.RemoveAllListeners ();
		quitButton.onClick.AddListener (delegate {
			QuitButtonClick();
		});
	}

	public void MuteSound(){
		// Flips the saved flag and the live volume together. The saved value is read at the next
		// Start to restore the same state.
		if (PlayerPrefs.GetInt ("MuteOn0Off1") == 0) {
			soundButtonImage.sprite = soundOffSprite;
			PCP_SoundButtonImage.sprite = soundOffSprite;
			AudioListener.volume = 0;
			PlayerPrefs.SetInt ("MuteOn0Off1", 1);
		} else if (PlayerPrefs.GetInt ("MuteOn0Off1") == 1) {
			soundButtonImage.sprite = soundOnSprite;
			PCP_SoundButtonImage.sprite = soundOnSprite;
			AudioListener.volume = 1f;
			PlayerPrefs.SetInt ("MuteOn0Off1", 0);
		}
	}

	public void MuteSFX(){
		// Same toggle pattern as MuteSound, but it drives UFE's sound effects switch under its own
		// PlayerPrefs key.
		if (PlayerPrefs.GetInt ("MuteSFXOn0Off1") == 0) {
			sFXButtonImage.sprite = soundOffSprite;
			PCP_SFXButtonImage.sprite = soundOffSprite;
			UFE.SetSoundFX(false);
			PlayerPrefs.SetInt ("MuteSFXOn0Off1", 1);
		} else if (PlayerPrefs.GetInt ("MuteSFXOn0Off1") == 1) {
			sFXButtonImage.sprite = soundOnSprite;
			PCP_SFXButtonImage.sprite = soundOnSprite;
			UFE.SetSoundFX(true);
			PlayerPrefs.SetInt ("MuteSFXOn0Off1", 0);
		}
	}

	public void MuteMusic(){
		// Same toggle pattern again, driving UFE's music switch.
		if (PlayerPrefs.GetInt ("MuteMusicOn0Off1") == 0) {
			musicButtonImage.sprite = soundOffSprite;
			PCP_MusicButtonImage.sprite = soundOffSprite;
			UFE.SetMusic(false);
			PlayerPrefs.SetInt ("MuteMusicOn0Off1", 1);
		} else if (PlayerPrefs.GetInt ("MuteMusicOn0Off1") == 1) {
			musicButtonImage.sprite = soundOnSprite;
			PCP_MusicButtonImage.sprite = soundOnSprite;
			UFE.SetMusic(true);
			PlayerPrefs.SetInt ("MuteMusicOn0Off1", 0);
		}
	}

	public void MatchButtonClick(string GameMode){
		// Survival is allowed only when the decoded unlock count equals 7. Otherwise the info
		// panel opens instead, and the settings button shows the main-menu sprite. With neither
		// the buttons panel nor the settings panel active, the next settings click reaches the
		// infoPanel branch and closes it.
		if (GameMode == "Survival" && (PlayerPrefs.GetInt ("unlockedCharacterCount_JustFight")/9869) != 7) {
			mainMenuButtonsPanel.SetActive (false);
			CameraFade.StartAlphaFade (new Color32(0,0,0,140), true, 2f);
			infoPanel.SetActive (true);

			settingsButton.GetComponent<Image> ().sprite = mainMenuSprite;

		} else {
			// The mode is saved and then read back to choose the fight button's handler. A mode
			// string other than the three below switches to character selection but leaves the
			// fight button's listeners unchanged.
			PlayerPrefs.SetString ("gameMode_JustFight", GameMode);
			mainMenuPanel.SetActive (false);
			mainMenuGOs.SetActive (false);
			CameraFade.StartAlphaFade (new Color32(0,0,0,140), true, 2f);
			characterSelectionMenuPanel.SetActive (true);
			characterSelectionMenuGOS.SetActive (true);
			if (PlayerPrefs.GetString ("gameMode_JustFight") == "Campaign") {
				fightButton.onClick.RemoveAllListeners ();
				fightButton.onClick.AddListener (delegate {
					StartCampaign ();
				});
			} else if (PlayerPrefs.GetString ("gameMode_JustFight") == "Survival") {
				// Entering Survival hides the notification image on the Survival button kept by
				// the event script.
				ues.survivalButtonNotificationImageGO.SetActive (false);
				fightButton.onClick.RemoveAllListeners ();
				fightButton.onClick.AddListener (delegate {
					StartSurvival ();
				});
			} else if (PlayerPrefs.GetString ("gameMode_JustFight") == "Warm Up") {
				fightButton.onClick.RemoveAllListeners ();
				fightButton.onClick.AddListener (delegate {
					StartWarmUp ();
				});
			}
		}
	}

	private void StartCampaign(){
		// The player and enemy come from saved indexes. In Campaign the stage uses the enemy's
		// index, so each opponent has its own stage. An index outside UFE.config.characters or
		// stages throws IndexOutOfRangeException.
		UFE.config.player1Character = UFE.config.characters[PlayerPrefs.GetInt("selectedCharacterIndex_JustFight")/9869];
		UFE.config.player2Character = UFE.config.characters[PlayerPrefs.GetInt("campaign_EnemyCharacterIndex_JustFight")/9869];
		UFE.config.selectedStage = UFE.config.stages [PlayerPrefs.GetInt ("campaign_EnemyCharacterIndex_JustFight")/9869];

		// The characters are assigned before this check, so when the stored mode differs, the
		// config changes but no match starts.
		if (PlayerPrefs.GetString ("gameMode_JustFight") == "Campaign") {
			mainMenuPanel.SetActive (false);
			mainMenuGOs.SetActive (false);
			characterSelectionMenuPanel.SetActive (false);
			characterSelectionMenuGOS.SetActive (false);
			uICanvas.SetActive (false);
			// Player 1 is human and player 2 is controlled by the CPU.
			UFE.SetCPU(1, false);
			UFE.SetCPU(2, true);
			UFE.StartGame();
		}
	}

	private void StartSurvival(){
		UFE.config.player1Character = UFE.config.characters[PlayerPrefs.GetInt("selectedCharacterIndex_JustFight")/9869];
		UFE.config.player2Character = UFE.config.characters[PlayerPrefs.GetInt("survival_EnemyCharacterIndex_JustFight")/9869];
		// Unlike Campaign, the Survival stage comes from the player's own selected index, not the
		// enemy's.
		UFE.config.selectedStage = UFE.config.stages [PlayerPrefs.GetInt("selectedCharacterIndex_JustFight")/9869];
		if (PlayerPrefs.GetString ("gameMode_JustFight") == "Survival") {
			mainMenuPanel.SetActive (false);
			mainMenuGOs.SetActive (false);
			characterSelectionMenuPanel.SetActive (false);
			characterSelectionMenuGOS.SetActive (false);
			uICanvas.SetActive (false);
			UFE.SetCPU(1, false);
			UFE.SetCPU(2, true);
			UFE.StartGame ();
		}
	}

	private void StartWarmUp(){
		UFE.config.player1Character = UFE.config.characters[PlayerPrefs.GetInt("selectedCharacterIndex_JustFight")/9869];
		UFE.config.player2Character = UFE.config.characters[PlayerPrefs.GetInt("campaign_EnemyCharacterIndex_JustFight")/9869];
		// Warm Up always uses stage index 8. SetCPU(2, false) below also makes player 2 non-CPU,
		// so neither side is controlled by the CPU.
		UFE.config.selectedStage = UFE.config.stages [8];
		if (PlayerPrefs.GetString ("gameMode_JustFight") == "Warm Up") {
			mainMenuPanel.SetActive (false);

			mainMenuGOs.SetActive (false);
			characterSelectionMenuPanel.SetActive (false);
			characterSelectionMenuGOS.SetActive (false);
			uICanvas.SetActive (false);

			UFE.SetCPU(1, false);
			UFE.SetCPU(2, false);
			UFE.StartGame ();
		}
	}

	public void BackMMFromCSMPButtonClick(){
		// Clears every selection trigger flag on the swipe selector before the menu is shown, so
		// no stale trigger remains when the player returns to selection.
		for(int i=0; i< scs.triggerBools.Length; i++){
			scs.triggerBools[i] = false;
		}
		characterSelectionMenuPanel.SetActive (false);
		characterSelectionMenuGOS.SetActive (false);
		mainMenuPanel.SetActive (true);
		mainMenuGOs.SetActive (true);
	}

	public void ShowLeaderboardButtonClick(){
		Social.ShowLeaderboardUI ();
	}

	public void PauseGame(){
		// Acts as a toggle. When paused, it hides the pause and combo panels, restores the combos
		// button and pause icon, re-enables touch input and unpauses. Otherwise it does the
		// reverse, except that the combo panel is left alone.
		if (UFE.isPaused ()) {
			pausePanel.SetActive (false);
			combosPanel.SetActive (false);
			inGameCombosButton.gameObject.SetActive (true);
			pauseButtonImage.sprite = pauseSprite;
			controlFreakGO.GetComponent<TouchController> ().sticks [0].Enable ();
			foreach (TouchZone tz in controlFreakGO.GetComponent<TouchController> ().touchZones) {
				tz.Enable ();
			}
			UFE.PauseGame (false);
		} else {
			pausePanel.SetActive (true);
			// The pause button shows the play sprite while paused, so the same button resumes the
			// game on the next tap.
			pauseButtonImage.sprite = playSprite;
			controlFreakGO.GetComponent<TouchController> ().sticks [0].Disable ();
			foreach (TouchZone tz in controlFreakGO.GetComponent<TouchController> ().touchZones) {
				tz.Disable ();
			}
			UFE.PauseGame (true);
		}
	}

	public void PlayButtonClickSound(){
		if (UFE.GetSoundFX ()) {
			ButtonClickAudioSource.Play ();
		}
	}

	public void PCP_MainMenuButtonClick(){
		// Clearing the event script's flag comes first, then touch input is re-enabled before its
		// object is hidden. The controls are therefore enabled the next time the object is
		// activated for a match.
		ues.isRunning = false;
		pausePanel.SetActive (false);
		inGameUICanvas.SetActive (false);
		inGamePanel.SetActive (false);
		pauseButtonImage.sprite = pauseSprite;
		controlFreakGO.GetComponent<TouchController> ().sticks [0].Enable ();
		foreach (TouchZone tz in controlFreakGO.GetComponent<TouchController> ().touchZones) {
			tz.Enable ();
		}
		controlFreakGO.SetActive (false);
		pauseButtonImage.gameObject.SetActive (false);
		uICanvas.SetActive (true);
		mainMenuPanel.SetActive (true);
		mainMenuGOs.SetActive (true);
		characterSelectionMenuPanel.SetActive (false);
		characterSelectionMenuGOS.SetActive (false);
		// UFE is unpaused and then the game is ended. The menu music restarts, but unlike the
		// game-over handlers this one does not reset the music volume.
		UFE.PauseGame (false);
		UFE.EndGame ();
		UFE.PlayMusic(mainMenuAudioClip);
		ues.HeartbeatAudioSourceGO.SetActive (false);
		// The camera returns to the skybox clear mode, the menu camera pose and a 60-degree field
		// of view. Each handler that leaves a match repeats these four steps.
		Camera.main.clearFlags = CameraClearFlags.Skybox;

		Camera.main.transform.position = UICameraTransformGO.transform.position;
		Camera.main.transform.rotation = UICameraTransformGO.transform.rotation;
		Camera.main.fieldOfView = 60f;
	}

	public void PCP_SoundButtonClick(){
		// The pause-panel version of MuteSound, with the same key, branches and effects.
		if (PlayerPrefs.GetInt ("MuteOn0Off1") == 0) {
			soundButtonImage.sprite = soundOffSprite;
			PCP_SoundButtonImage.sprite = soundOffSprite;
			AudioListener.volume = 0;
			PlayerPrefs.SetInt ("MuteOn0Off1", 1);
		} else if (PlayerPrefs.GetInt ("MuteOn0Off1") == 1) {
			soundButtonImage.sprite = soundOnSprite;
			PCP_SoundButtonImage.sprite = soundOnSprite;
			AudioListener.volume = 1f;
			PlayerPrefs.SetInt ("MuteOn0Off1", 0);
		}
	}

	public void PCP_SFXButtonClick(){
		// The pause-panel version of MuteSFX.
		if (PlayerPrefs.GetInt ("MuteSFXOn0Off1") == 0) {
			sFXButtonImage.sprite = soundOffSprite;
			PCP_SFXButtonImage.sprite = soundOffSprite;
			UFE.SetSoundFX(false);
			PlayerPrefs.SetInt ("MuteSFXOn0Off1", 1);
		} else if (PlayerPrefs.GetInt ("MuteSFXOn0Off1") == 1) {
			sFXButtonImage.sprite = soundOnSprite;
			PCP_SFXButtonImage.sprite = soundOnSprite;
			UFE.SetSoundFX(true);
			PlayerPrefs.SetInt ("MuteSFXOn0Off1", 0);
		}
	}

	public void PCP_MusicButtonClick(){
		// The pause-panel version of MuteMusic.
		if (PlayerPrefs.GetInt ("MuteMusicOn0Off1") == 0) {
			musicButtonImage.sprite = soundOffSprite;
			PCP_MusicButtonImage.sprite = soundOffSprite;
			UFE.SetMusic(false);
			PlayerPrefs.SetInt ("MuteMusicOn0Off1", 1);
		} else if (PlayerPrefs.GetInt ("MuteMusicOn0Off1") == 1) {
			musicButtonImage.sprite = soundOnSprite;
			PCP_MusicButtonImage.sprite = soundOnSprite;
			UFE.SetMusic(true);
			PlayerPrefs.SetInt ("MuteMusicOn0Off1", 0);
		}
	}

	public void ResumeGame(){
		// Performs only the resume half of PauseGame and does nothing when the game is not paused,
		// so calling it twice is harmless.
		if (UFE.isPaused ()) {
			pausePanel.SetActive (false);
			combosPanel.SetActive (false);
			inGameCombosButton.gameObject.SetActive (true);
			pauseButtonImage.sprite = pauseSprite;
			controlFreakGO.GetComponent<TouchController> ().sticks [0].Enable ();
			foreach (TouchZone tz in controlFreakGO.GetComponent<TouchController> ().touchZones) {
				tz.Enable ();
			}
			UFE.PauseGame (false);
		}
	}

	/// <summary>
	/// Restarts the campaign match from the game-over panel without going back through the menu.
	/// The stage, the CPU settings and the stored mode from the previous match are kept.
	/// </summary>
	public void CGOCP_ReMatchButtonClick(){
		campaignGameOverPanel.SetActive (false);
		inGamePanel.SetActive (false);
		inGameUICanvas.SetActive (false);
		controlFreakGO.SetActive (false);
		pauseButtonImage.gameObject.SetActive (false);
		UFE.config.player1Character = UFE.config.characters[PlayerPrefs.GetInt("selectedCharacterIndex_JustFight")/9869];
		// player1Character is the same config entry as on the line above, so this resets that
		// character's current life to its full lifePoints before the restart.
		UFE.config.player1Character.currentLifePoints = UFE.config.characters [PlayerPrefs.GetInt ("selectedCharacterIndex_JustFight")/9869].lifePoints;
		UFE.config.player2Character = UFE.config.characters[PlayerPrefs.GetInt("campaign_EnemyCharacterIndex_JustFight")/9869];

		UFE.StartGame ();
	}

	/// <summary>
	/// Ends the campaign match and opens character selection instead of the main menu. Unlike the
	/// pause-panel exit, it also sets the music volume back to 0.3.
	/// </summary>
	public void CGOCP_ChangeHeroButtonClick(){
		ues.isRunning = false;
		campaignGameOverPanel.SetActive (false);
		inGamePanel.SetActive (false);
		inGameUICanvas.SetActive (false);
		controlFreakGO.SetActive (false);
		pauseButtonImage.gameObject.SetActive (false);
		uICanvas.SetActive (true);
		mainMenuPanel.SetActive (false);
		mainMenuGOs.SetActive (false);
		characterSelectionMenuPanel.SetActive (true);
		characterSelectionMenuGOS.SetActive (true);
		UFE.PauseGame (false);
		UFE.EndGame ();
		UFE.PlayMusic (mainMenuAudioClip);
		UFE.SetMusicVolume (0.3f);
		ues.HeartbeatAudioSourceGO.SetActive (false);
		Camera.main.clearFlags = CameraClearFlags.Skybox;
		Camera.main.transform.position = UICameraTransformGO.transform.position;
		Camera.main.transform.rotation = UICameraTransformGO.transform.rotation;
		Camera.main.fieldOfView = 60f;
	}

	/// <summary>
	/// Ends the campaign match and returns to the main menu with the same teardown sequence.
	/// </summary>
	public void CGOCP_MainMenuButtonClick(){
		ues.isRunning = false;
		campaignGameOverPanel.SetActive (false);
		inGamePanel.SetActive (false);
		inGameUICanvas.SetActive (false);
		controlFreakGO.SetActive (false);
		pauseButtonImage.gameObject.SetActive (false);
		uICanvas.SetActive (true);
		mainMenuPanel.SetActive (true);
		mainMenuGOs.SetActive (true);
		characterSelectionMenuPanel.SetActive (false);
		characterSelectionMenuGOS.SetActive (false);
		UFE.PauseGame (false);
		UFE.EndGame ();
		UFE.PlayMusic(mainMenuAudioClip);
		UFE.SetMusicVolume (0.3f);
		ues.HeartbeatAudioSourceGO.SetActive (false);
		Camera.main.clearFlags = CameraClearFlags.Skybox;
		Camera.main.transform.position = UICameraTransformGO.transform.position;
		Camera.main.transform.rotation = UICameraTransformGO.transform.rotation;
		Camera.main.fieldOfView = 60f;
	}

	/// <summary>
	/// The Survival game-over counterpart of CGOCP_ChangeHeroButtonClick. It differs only in which
	/// panel it hides.
	/// </summary>
	public void SGOCP_ChangeHeroButtonClick(){
		ues.isRunning = false;
		survivalGameOverPanel.SetActive (false);
		inGamePanel.SetActive (false);
		inGameUICanvas.SetActive (false);
		controlFreakGO.SetActive (false);
		pauseButtonImage.gameObject.SetActive (false);
		uICanvas.SetActive (true);
		mainMenuPanel.SetActive (false);
		mainMenuGOs.SetActive (false);
		characterSelectionMenuPanel.SetActive (true);
		characterSelectionMenuGOS.SetActive (true);
		UFE.PauseGame (false);
		UFE.EndGame ();
		UFE.PlayMusic (mainMenuAudioClip);
		UFE.SetMusicVolume (0.3f);
		ues.HeartbeatAudioSourceGO.SetActive (false);
		Camera.main.clearFlags = CameraClearFlags.Skybox;
		Camera.main.transform.position = UICameraTransformGO.transform.position;
		Camera.main.transform.rotation = UICameraTransformGO.transform.rotation;
		Camera.main.fieldOfView = 60f;
	}

	/// <summary>
	/// The Survival game-over exit to the main menu.
	/// </summary>
	public void SGOCP_MainMenuButtonClick(){
		ues.isRunning = false;
		survivalGameOverPanel.SetActive (false);
		inGamePanel.SetActive (false);
		inGameUICanvas.SetActive (false);
		controlFreakGO.SetActive (false);
		pauseButtonImage.gameObject.SetActive (false);
		uICanvas.SetActive (true);
		mainMenuPanel.SetActive (true);
		mainMenuGOs.SetActive (true);
		characterSelectionMenuPanel.SetActive (false);
		characterSelectionMenuGOS.SetActive (false);
		UFE.PauseGame (false);
		UFE.EndGame ();
		UFE.PlayMusic (mainMenuAudioClip);
		UFE.SetMusicVolume (0.3f);
		ues.HeartbeatAudioSourceGO.SetActive (false);
		Camera.main.clearFlags = CameraClearFlags.Skybox;
		Camera.main.transform.position = UICameraTransformGO.transform.position;
		Camera.main.transform.rotation = UICameraTransformGO.transform.rotation;
		Camera.main.fieldOfView = 60f;
	}

	/// <summary>
	/// Leaves the Survival complete panel for the main menu, using the same teardown sequence.
	/// </summary>
	public void SCCP_MainMenuButtonClick(){
		ues.isRunning = false;
		survivalCompletePanel.SetActive (false);
		inGamePanel.SetActive (false);
		inGameUICanvas.SetActive (false);
		controlFreakGO.SetActive (false);
		pauseButtonImage.gameObject.SetActive (false);
		uICanvas.SetActive (true);
		mainMenuPanel.SetActive (true);
		mainMenuGOs.SetActive (true);
		characterSelectionMenuPanel.SetActive (false);
		characterSelectionMenuGOS.SetActive (false);
		UFE.PauseGame (false);
		UFE.EndGame ();
		UFE.PlayMusic (mainMenuAudioClip);
		UFE.SetMusicVolume (0.3f);
		ues.HeartbeatAudioSourceGO.SetActive (false);
		Camera.main.clearFlags = CameraClearFlags.Skybox;
		Camera.main.transform.position = UICameraTransformGO.transform.position;
		Camera.main.transform.rotation = UICameraTransformGO.transform.rotation;
		Camera.main.fieldOfView = 60f;
	}

	/// <summary>
	/// Leaves the campaign-complete panel for the main menu.
	/// </summary>
	public void CCCP_MainMenuButtonClick(){
		ues.isRunning = false;
		campaignNotFirstCompletePanel.SetActive (false);
		inGamePanel.SetActive (false);
		inGameUICanvas.SetActive (false);
		controlFreakGO.SetActive (false);
		pauseButtonImage.gameObject.SetActive (false);
		uICanvas.SetActive (true);
		mainMenuPanel.SetActive (true);
		mainMenuGOs.SetActive (true);
		characterSelectionMenuPanel.SetActive (false);
		characterSelectionMenuGOS.SetActive (false);
		UFE.PauseGame (false);
		UFE.EndGame ();
		UFE.PlayMusic (mainMenuAudioClip);
		UFE.SetMusicVolume (0.3f);
		ues.HeartbeatAudioSourceGO.SetActive (false);
		Camera.main.clearFlags = CameraClearFlags.Skybox;
		Camera.main.transform.position = UICameraTransformGO.transform.position;
		Camera.main.transform.rotation = UICameraTransformGO.transform.rotation;
		Camera.main.fieldOfView = 60f;
	}

	/// <summary>
	/// Closing the unlock panel opens character selection. The animator is set so the newly
	/// unlocked character is the one shown.
	/// </summary>
	public void NewCharacterUnlockedPanelClick(){
		newCharacterUnlockedPanel.SetActive (false);
		uICanvas.SetActive (true);
		mainMenuPanel.SetActive (false);
		mainMenuGOs.SetActive (false);
		characterSelectionMenuPanel.SetActive (true);
		characterSelectionMenuGOS.SetActive (true);

		// The decoded count n is mapped to (n-1)*3 and matched against multiples of 3 from 0 to
		// 18. This sends n from 1 to 7 to animator values 2 to 8, that is, n+1. For example, n = 3
		// gives 6, which selects 4. Any count outside 1 to 7 matches nothing and leaves the
		// animator unchanged.
		if(((PlayerPrefs.GetInt ("unlockedCharacterCount_JustFight")/9869)-1)*3 == 0){
			scs.CharacterSelectionGOsAnimator.SetInteger("selectedCharacter", 2);
		} else if(((PlayerPrefs.GetInt ("unlockedCharacterCount_JustFight")/9869)-1)*3 == 3){
			scs.CharacterSelectionGOsAnimator.SetInteger("selectedCharacter", 3);
		} else if(((PlayerPrefs.GetInt ("unlockedCharacterCount_JustFight")/9869)-1)*3 == 6){
			scs.CharacterSelectionGOsAnimator.SetInteger("selectedCharacter", 4);
		} else if(((PlayerPrefs.GetInt ("unlockedCharacterCount_JustFight")/9869)-1)*3 == 9){
			scs.CharacterSelectionGOsAnimator.SetInteger("selectedCharacter", 5);
		} else if(((PlayerPrefs.GetInt ("unlockedCharacterCount_JustFight")/9869)-1)*3 == 12){
			scs.CharacterSelectionGOsAnimator.SetInteger("selectedCharacter", 6);
		} else if(((PlayerPrefs.GetInt ("unlockedCharacterCount_JustFight")/9869)-1)*3 == 15){
			scs.CharacterSelectionGOsAnimator.SetInteger("selectedCharacter", 7);
		} else if(((PlayerPrefs.GetInt ("unlockedCharacterCount_JustFight")/9869)-1)*3 == 18){
			scs.CharacterSelectionGOsAnimator.SetInteger("selectedCharacter", 8);
		}
		Camera.main.clearFlags = CameraClearFlags.Skybox;

		Camera.main.transform.position = UICameraTransformGO.transform.position;
		Camera.main.transform.rotation = UICameraTransformGO.transform.rotation;
		Camera.main.fieldOfView = 60f;
	}

	/// <summary>
	/// Handles the final unlock. It returns to the main menu rather than to selection, and only the
	/// count of 7 sets the animator to 8.
	/// </summary>
	public void LastCharacterUnlockedPanelClick(){
		lastCharacterUnlockedPanel.SetActive (false);
		uICanvas.SetActive (true);
		mainMenuPanel.SetActive (true);
		mainMenuGOs.SetActive (true);
		characterSelectionMenuPanel.SetActive (false);
		characterSelectionMenuGOS.SetActive (false);
		if(((PlayerPrefs.GetInt ("unlockedCharacterCount_JustFight")/9869)-1)*3 == 18){
			scs.CharacterSelectionGOsAnimator.SetInteger("selectedCharacter", 8);
		}
		Camera.main.clearFlags = CameraClearFlags.Skybox;

		Camera.main.transform.position = UICameraTransformGO.transform.position;
		Camera.main.transform.rotation = UICameraTransformGO.transform.rotation;
		Camera.main.fieldOfView = 60f;
	}

	public void OpenCombosPanelButtonClick(){
		// The combos view replaces the pause panel and pauses the game as well. Its pause button
		// shows the play sprite, so tapping it goes through PauseGame's resume branch, which also
		// hides the combos panel.
		inGameCombosButton.gameObject.SetActive (false);
		pausePanel.SetActive (false);
		combosPanel.SetActive (true);
		pauseButtonImage.sprite = playSprite;
		// The combo list always describes player 1's character.
		comboCharacterNameText.text = UFE.config.player1Character.characterName + "\nCombo List";
		FillCombosList ();
		controlFreakGO.GetComponent<TouchController>().sticks[0].Disable();
		foreach (TouchZone tz in controlFreakGO.GetComponent<TouchController>().touchZones) {
			tz.Disable();
		}
		UFE.PauseGame (true);
	}

	public void FillCombosList(){
		// Destroy only takes effect at the end of the frame, so the old items would still be
		// children while the new ones are added. DetachChildren removes them from the list at
		// once.
		for(int i=0; i < combosItemListContent.childCount; i++){
			Destroy (combosItemListContent.GetChild (i).gameObject);
		}
		combosItemListContent.transform.DetachChildren ();

		// The "no combo" text is shown first and hidden only when at least one move qualifies, so
		// an empty move list leaves it visible.
		noComboText.gameObject.SetActive (true);

		foreach (MoveSetData moveSet in UFE.GetPlayer1().moves) {
			foreach(MoveInfo attackMove in moveSet.attackMoves){
				// Only attack moves with exactly two direction inputs are listed, matching the
				// item layout. In that layout, child 0 is the description, child 1 is hidden,
				// children 2 and 3 are the two direction icons, and child 4 is the attack button.
				if (attackMove.buttonSequence.Length == 2) {
					noComboText.gameObject.SetActive (false);
					GameObject go = Instantiate (combos3xItem);
					go.transform.SetParent( combosItemListContent, false);
					go.transform.GetChild(1).gameObject.SetActive(false);

					go.transform.GetChild(0).GetComponent<Text>().text = attackMove.description;
					for(int i=0; i< attackMove.buttonSequence.Length; i++){
						// None, Back, Up and Down map to joystick sprites 0 to 3. Any other
						// direction leaves that icon as it came from the prefab.
						if (attackMove.buttonSequence[i] == ButtonPress.None) {
							go.transform.GetChild(i+2).GetComponent<Image>().sprite = joyStickSpriteArray[0];
						} else if (attackMove.buttonSequence[i] == ButtonPress.Back) {
							go.transform.GetChild(i+2).GetComponent<Image>().sprite = joyStickSpriteArray[1];
						} else if (attackMove.buttonSequence[i] == ButtonPress.Up) {
							go.transform.GetChild(i+2).GetComponent<Image>().sprite = joyStickSpriteArray[2];
						} else if (attackMove.buttonSequence[i] == ButtonPress.Down) {
							go.transform.GetChild(i+2).GetComponent<Image>().sprite = joyStickSpriteArray[3];
						}
					}

					// Only the first execution button is shown. Button1, Button2, Button4 and
					// Button5 map to textures 0 to 3, and any other button keeps the prefab
					// texture.
					if(attackMove.buttonExecution[0] == ButtonPress.Button1){
						go.transform.GetChild(4).GetComponent<RawImage>().texture = attackButtonsTextureArray[0];
					} else if(attackMove.buttonExecution[0] == ButtonPress.Button2){
						go.transform.GetChild(4).GetComponent<RawImage>().texture = attackButtonsTextureArray[1];
					} else if(attackMove.buttonExecution[0] == ButtonPress.Button4){
						go.transform.GetChild(4).GetComponent<RawImage>().texture = attackButtonsTextureArray[2];
					} else if(attackMove.buttonExecution[0] == ButtonPress.Button5){
						go.transform.GetChild(4).GetComponent<RawImage>().texture = attackButtonsTextureArray[3];
					}
				}
			}
		}
		// Resizes the scroll content vertically using the prefab item's height and width, so the
		// scroll area fits the rows that were added.
		combosItemListContent.GetComponent<ResizeScrollRectContent> ().ResizeIt (combos3xItem.transform.GetComponent<RectTransform> ().sizeDelta.y, combos3xItem.transform.GetComponent<RectTransform> ().sizeDelta.x, 0, 0, "Vertical");
	}
}
