/*
 * xUnit tests that drive UpdateUIScript directly through its public handlers, its Start message,
 * button listeners and Program.Frame, then check the scene objects, PlayerPrefs and the static
 * engine state. xUnit makes a new instance per test, so the constructor clears PlayerPrefs and
 * reloads the scene before each one. Stored values are written with PlayerPrefs before the handler
 * that reads them runs, and helpers cover the common steps: launching, starting a campaign match,
 * calling a handler or reading a field by name, and checking that the UI camera is back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The script, the engine and PlayerPrefs are shared static state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a freshly loaded scene (example/'s), an empty PlayerPrefs file and the
/// engine as at launch. The jobs come first, one test each, then the rules they rest on.
/// </summary>
public class UpdateUIScriptTests {

	readonly UpdateUIScript ui;

	/// <summary>
	/// DeleteAll runs before Load, so nothing the script reads comes from an earlier test; it also
	/// rewrites PlayerPrefs.txt in the working folder.
	/// </summary>
	public UpdateUIScriptTests () {
		PlayerPrefs.DeleteAll ();
		ui = Scene.Load ();
	}

	/// <summary>
	/// Start is private, so it goes through Program.Message as the host does; tests that skip
	/// Launch run handlers on a scene Start never touched.
	/// </summary>
	void Launch () {
		Program.Message (ui, "Start");
	}

	/// <summary>
	/// The mode is chosen first so the fight button's listener has a stored mode to start; the
	/// click goes through onClick as a player's would.
	/// </summary>
	void StartCampaignMatch () {
		ui.MatchButtonClick ("Campaign");
		ui.fightButton.onClick.Invoke ();
	}

	void Call (string handler) {
		// Lets theories pass public parameterless handlers by name as data.
		typeof (UpdateUIScript).GetMethod (handler).Invoke (ui, null);
	}

	T Field<T> (string name) {
		// Reads a public field by name and casts it, so InlineData can name panels and icons as
		// strings.
		return (T)typeof (UpdateUIScript).GetField (name).GetValue (ui);
	}

	TouchControl[] TouchControls () {
		TouchController tc = ui.controlFreakGO.GetComponent<TouchController> ();
		// All sticks, then all zones, as one array for Assert.All.
		return tc.sticks.Concat<TouchControl> (tc.touchZones).ToArray ();
	}

	/// <summary>
	/// The camera as Scene.Load sets it; UFE.StartGame changes all four values, so passing shows
	/// the script put the UI camera back.
	/// </summary>
	void AssertUICamera () {
		Assert.Equal (CameraClearFlags.Skybox, Camera.main.clearFlags);
		Assert.Equal (ui.UICameraTransformGO.position, Camera.main.transform.position);
		Assert.Equal (ui.UICameraTransformGO.rotation, Camera.main.transform.rotation);
		Assert.Equal (60f, Camera.main.fieldOfView);
	}

	[Fact]
	public void LaunchStartsMenuAudioHidesTouchControlsAndRestoresMuteStates () {
		// As the assertions show, 1 under MuteOn0Off1 means sound off (volume 0, off icons) and 0
		// under the music key means music on.
		PlayerPrefs.SetInt ("MuteOn0Off1", 1);
		PlayerPrefs.SetInt ("MuteMusicOn0Off1", 0);
		Launch ();
		Assert.Same (ui.mainMenuAudioClip, UFE.music);
		Assert.Equal (0.3f, UFE.musicVolume);
		Assert.Equal (0.6f, UFE.soundFXVolume);
		Assert.False (ui.controlFreakGO.activeSelf);
		Assert.Equal (0f, AudioListener.volume);
		Assert.All (new[] { ui.soundButtonImage, ui.PCP_SoundButtonImage }, i => Assert.Same (ui.soundOffSprite, i.sprite));
		Assert.All (new[] { ui.sFXButtonImage, ui.PCP_SFXButtonImage, ui.musicButtonImage, ui.PCP_MusicButtonImage }, i => Assert.Same (ui.soundOnSprite, i.sprite));
		// The SFX key was never stored, and GetInt's 0 for a missing key counts as on.
		Assert.True (UFE.soundFXOn && UFE.musicOn);
	}

	[Theory]
	[InlineData ("MuteSound", "PCP_SoundButtonClick", "MuteOn0Off1", "soundButtonImage", "PCP_SoundButtonImage")]
	[InlineData ("MuteSFX", "PCP_SFXButtonClick", "MuteSFXOn0Off1", "sFXButtonImage", "PCP_SFXButtonImage")]
	[InlineData ("MuteMusic", "PCP_MusicButtonClick", "MuteMusicOn0Off1", "musicButtonImage", "PCP_MusicButtonImage")]
	public void MuteButtonsToggleAudioBothIconsAndTheStoredValue (string menuHandler, string pauseHandler, string key, string menuIcon, string pauseIcon) {
		Launch ();
		// The two handlers alternate: menu mutes, pause unmutes, pause mutes, menu unmutes, so
		// both share one stored value and keep both icons in step.
		foreach ((string handler, bool on) in new[] { (menuHandler, false), (pauseHandler, true), (pauseHandler, false), (menuHandler, true) }) {
			Call (handler);
			// Stored 0 means on, 1 off.
			Assert.Equal (on ? 0 : 1, PlayerPrefs.GetInt (key));
			Assert.Same (on ? ui.soundOnSprite : ui.soundOffSprite, Field<Image> (menuIcon).sprite);
			Assert.Same (on ? ui.soundOnSprite : ui.soundOffSprite, Field<Image> (pauseIcon).sprite);
			// Sound is checked through AudioListener.volume, effects and music through UFE's
			// flags.
			Assert.Equal (on, key == "MuteOn0Off1" ? AudioListener.volume == 1f : key == "MuteSFXOn0Off1" ? UFE.soundFXOn : UFE.musicOn);
		}
	}

	[Fact]
	public void SettingsButtonCyclesPanelsAndArmsOneQuitListener () {
		// Each click swaps the settings panel and the button panel, and the settings button's
		// sprite shows where the next click leads.
		ui.SettingsButtonClick ();
		Assert.False (ui.mainMenuButtonsPanel.activeSelf);
		Assert.True (ui.settingsPanel.activeSelf);
		Assert.Same (ui.mainMenuSprite, ui.settingsButton.GetComponent<Image> ().sprite);
		ui.SettingsButtonClick ();
		Assert.True (ui.mainMenuButtonsPanel.activeSelf);
		Assert.False (ui.settingsPanel.activeSelf);
		Assert.Same (ui.settingsSprite, ui.settingsButton.GetComponent<Image> ().sprite);
		Assert.Same (ui.closeIconSprite, ui.quitButton.GetComponent<Image> ().sprite);
		// Two more round trips must not add quit listeners: one click quits once.
		ui.SettingsButtonClick ();
		ui.SettingsButtonClick ();
		ui.quitButton.onClick.Invoke ();
		Assert.Equal (1, Application.quitCount);
		// With the info panel shown instead, the settings button closes it and brings the buttons
		// back; each quit click still counts once, taking the count from 1 to 2.
		ui.mainMenuButtonsPanel.SetActive (false);
		ui.infoPanel.SetActive (true);
		ui.SettingsButtonClick ();
		Assert.False (ui.infoPanel.activeSelf);
		Assert.True (ui.mainMenuButtonsPanel.activeSelf);
		ui.quitButton.onClick.Invoke ();
		Assert.Equal (2, Application.quitCount);
	}

	[Fact]
	public void LogoButtonOpensTheStorePage () {
		// Only the recorded URL is checked.
		ui.LogoButtonClick ();
		Assert.Equal ("https://play.google.com/store/apps/details?id=com.examplegames.justfight", Application.openedURL);
	}

	[Fact]
	public void QuitButtonQuits () {
		ui.QuitButtonClick ();
		Assert.Equal (1, Application.quitCount);
	}

	[Fact]
	public void GameModeChoiceOpensCharacterSelection () {
		// The mode is stored as given, spaces included.
		ui.MatchButtonClick ("Warm Up");
		Assert.Equal ("Warm Up", PlayerPrefs.GetString ("gameMode_JustFight"));
		Assert.False (ui.mainMenuPanel.activeSelf || ui.mainMenuGOs.activeSelf);
		Assert.True (ui.characterSelectionMenuPanel.activeSelf && ui.characterSelectionMenuGOS.activeSelf);
		// Color32 converts by dividing each byte by 255, so black with alpha 140 becomes alpha
		// about 0.549.
		Assert.Equal (new Color32 (0, 0, 0, 140), (Color)CameraFade.lastColor);
	}

	[Theory]
	[InlineData ("Campaign", 4, 4, true)]
	[InlineData ("Survival", 6, 2, true)]
	[InlineData ("Warm Up", 4, 8, false)]
	public void FightButtonStartsTheChosenModeWithTheStoredCharacters (string mode, int enemy, int stage, bool enemyIsCPU) {
		// Stored values are written in the form the script reads back; the assertions give what
		// they select, with the player characters[2] in all three modes.
		PlayerPrefs.SetInt ("unlockedCharacterCount_JustFight", 69083);
		PlayerPrefs.SetInt ("selectedCharacterIndex_JustFight", 19738);
		PlayerPrefs.SetInt ("campaign_EnemyCharacterIndex_JustFight", 39476);
		PlayerPrefs.SetInt ("survival_EnemyCharacterIndex_JustFight", 59214);
		ui.MatchButtonClick (mode);
		ui.fightButton.onClick.Invoke ();
		Assert.True (UFE.gameRunning);
		Assert.Same (UFE.config.characters[2], UFE.player1);
		// Per mode the enemy and stage differ: Warm Up takes character 4 on stage index 8 with a
		// human player 2, the other modes make player 2 the CPU.
		Assert.Same (UFE.config.characters[enemy], UFE.player2);
		Assert.Same (UFE.config.stages[stage], UFE.stage);
		Assert.Equal (new[] { false, enemyIsCPU }, UFE.cpu);
		// Starting the match hides the whole UI canvas along with character selection.
		Assert.False (ui.uICanvas.activeSelf || ui.characterSelectionMenuPanel.activeSelf || ui.characterSelectionMenuGOS.activeSelf);
	}

	[Fact]
	public void BackFromCharacterSelectionClearsSwipesAndShowsTheMenu () {
		ui.MatchButtonClick ("Campaign");
		// The back icon is expected after a frame while character selection shows; the second
		// frame, after leaving, must not set it again.
		Program.Frame (ui);
		Assert.Same (ui.backIconSprite, ui.BackMMFromCSMPButton.GetComponent<Image> ().sprite);
		// One queued swipe, so that clearing every flag can be seen.
		ui.scs.triggerBools[1] = true;
		ui.BackMMFromCSMPButtonClick ();
		Assert.All (ui.scs.triggerBools, Assert.False);
		Assert.True (ui.mainMenuPanel.activeSelf && ui.mainMenuGOs.activeSelf);
		Assert.False (ui.characterSelectionMenuPanel.activeSelf || ui.characterSelectionMenuGOS.activeSelf);
		ui.BackMMFromCSMPButton.GetComponent<Image> ().sprite = null;
		Program.Frame (ui);
		Assert.Null (ui.BackMMFromCSMPButton.GetComponent<Image> ().sprite);
	}

	[Fact]
	public void PauseAndResume () {
		StartCampaignMatch ();
		// PauseGame toggles: pause, resume, pause, then ResumeGame resumes; each step expects the
		// opposite of the state before it.
		foreach (string handler in new[] { "PauseGame", "PauseGame", "PauseGame", "ResumeGame" }) {
			bool paused = !UFE.isPaused ();
			Call (handler);
			Assert.Equal (paused, UFE.isPaused ());
			Assert.Equal (paused, ui.pausePanel.activeSelf);
			Assert.Same (paused ? ui.playSprite : ui.pauseSprite, ui.pauseButtonImage.sprite);
			// Touch controls are off exactly while paused.
			Assert.All (TouchControls (), c => Assert.Equal (!paused, c.enabled));
		}
	}

	[Fact]
	public void ComboListPausesAndListsPlayerOnesTwoInputMoves () {
		StartCampaignMatch ();
		// Opening the combo list pauses like PauseGame, but shows the combos panel instead of the
		// pause panel and hides the in-game combos button.
		ui.OpenCombosPanelButtonClick ();
		Assert.True (UFE.isPaused ());
		Assert.True (ui.combosPanel.activeSelf);
		Assert.False (ui.inGameCombosButton.gameObject.activeSelf || ui.pausePanel.activeSelf);
		Assert.Same (ui.playSprite, ui.pauseButtonImage.sprite);
		Assert.All (TouchControls (), c => Assert.False (c.enabled));
		// The title is the character name, a newline, then Combo List.
		Assert.Equal ("Kenji\nCombo List", ui.comboCharacterNameText.text);
		// Only the two moves with exactly two direction inputs become rows; for character 0 the
		// first is Rush, None then Down with Button1.
		Assert.Equal (2, ui.combosItemListContent.childCount);
		Transform row = ui.combosItemListContent.GetChild (0);
		Assert.Equal ("Kenji Rush", row.GetChild (0).GetComponent<Text> ().text);
		Assert.False (row.GetChild (1).gameObject.activeSelf);
		// None maps to joystick sprite 0, Down to 3, and Button1 to attack texture 0.
		Assert.Same (ui.joyStickSpriteArray[0], row.GetChild (2).GetComponent<Image> ().sprite);
		Assert.Same (ui.joyStickSpriteArray[3], row.GetChild (3).GetComponent<Image> ().sprite);
		Assert.Same (ui.attackButtonsTextureArray[0], row.GetChild (4).GetComponent<RawImage> ().texture);
		Assert.False (ui.noComboText.gameObject.activeSelf);
		// 160 is two rows at 80 each; the empty list later gives 0, so no padding is added, and
		// 600 matches the prefab's width.
		Assert.Equal (new Vector2 (600, 160), ui.combosItemListContent.GetComponent<RectTransform> ().sizeDelta);
	}

	[Theory]
	[InlineData ("PCP_MainMenuButtonClick", "pausePanel")]
	[InlineData ("CGOCP_MainMenuButtonClick", "campaignGameOverPanel")]
	[InlineData ("SGOCP_MainMenuButtonClick", "survivalGameOverPanel")]
	[InlineData ("SCCP_MainMenuButtonClick", "survivalCompletePanel")]
	[InlineData ("CCCP_MainMenuButtonClick", "campaignNotFirstCompletePanel")]
	public void MainMenuButtonsEndTheMatchAndRestoreTheMenu (string handler, string panel) {
		StartCampaignMatch ();
		// The match is paused, the panel shown and the event state and heartbeat set as a match
		// would leave them, so the handler has to clear each.
		ui.PauseGame ();
		Field<GameObject> (panel).SetActive (true);
		ui.ues.isRunning = true;
		ui.ues.HeartbeatAudioSourceGO.SetActive (true);
		Call (handler);
		Assert.False (Field<GameObject> (panel).activeSelf || ui.inGamePanel.activeSelf || ui.controlFreakGO.activeSelf);
		Assert.True (ui.uICanvas.activeSelf && ui.mainMenuPanel.activeSelf && ui.mainMenuGOs.activeSelf);
		Assert.False (UFE.gameRunning || UFE.isPaused ());
		Assert.Same (ui.mainMenuAudioClip, UFE.music);
		Assert.False (ui.ues.isRunning || ui.ues.HeartbeatAudioSourceGO.activeSelf);
		AssertUICamera ();
		if (panel == "pausePanel") {
			// Leaving from the pause panel gives the next match its touch controls back.
			Assert.All (TouchControls (), c => Assert.True (c.enabled));
		}
	}

	[Theory]
	[InlineData ("CGOCP_ChangeHeroButtonClick", "campaignGameOverPanel")]
	[InlineData ("SGOCP_ChangeHeroButtonClick", "survivalGameOverPanel")]
	public void ChangeHeroEndsTheMatchAndOpensCharacterSelection (string handler, string panel) {
		StartCampaignMatch ();
		// Paused through UFE directly, so the pause panel and touch controls are left as they
		// were.
		UFE.PauseGame (true);
		Field<GameObject> (panel).SetActive (true);
		// What the match leaves behind: its event state, the heartbeat and its own music.
		ui.ues.isRunning = true;
		ui.ues.HeartbeatAudioSourceGO.SetActive (true);
		// Match music cleared and volume at 1, so the checks show the handler restores the menu
		// clip and 0.3 volume.
		UFE.PlayMusic (null);
		UFE.SetMusicVolume (1f);
		Call (handler);
		Assert.False (Field<GameObject> (panel).activeSelf || ui.mainMenuPanel.activeSelf || ui.controlFreakGO.activeSelf);
		Assert.True (ui.uICanvas.activeSelf && ui.characterSelectionMenuPanel.activeSelf && ui.characterSelectionMenuGOS.activeSelf);
		Assert.False (UFE.gameRunning || UFE.isPaused ());
		Assert.Same (ui.mainMenuAudioClip, UFE.music);
		Assert.Equal (0.3f, UFE.musicVolume);
		Assert.False (ui.ues.isRunning || ui.ues.HeartbeatAudioSourceGO.activeSelf);
		AssertUICamera ();
	}

	[Fact]
	public void CampaignRematchResetsLifeAndStartsTheSameMatch () {
		// Stored values that the assertions expect to pick characters 2 and 1.
		PlayerPrefs.SetInt ("selectedCharacterIndex_JustFight", 19738);
		PlayerPrefs.SetInt ("campaign_EnemyCharacterIndex_JustFight", 9869);
		StartCampaignMatch ();
		// The match is lost with player one at zero life, then ended.
		UFE.player1.currentLifePoints = 0;
		UFE.EndGame ();
		ui.campaignGameOverPanel.SetActive (true);
		ui.CGOCP_ReMatchButtonClick ();
		Assert.False (ui.campaignGameOverPanel.activeSelf);
		Assert.True (UFE.gameRunning);
		Assert.Same (UFE.config.characters[2], UFE.player1);
		Assert.Same (UFE.config.characters[1], UFE.player2);
		// StartGame hands out the config's own Character objects, so the rematch must refill life
		// on the same object.
		Assert.Equal (UFE.player1.lifePoints, UFE.player1.currentLifePoints);
	}

	[Fact]
	public void NewCharacterUnlockedOpensCharacterSelection () {
		// A stored value for which the assertion expects animator state 4.
		PlayerPrefs.SetInt ("unlockedCharacterCount_JustFight", 29607);
		// A match is started so the return to the UI camera can be checked.
		UFE.StartGame ();
		ui.newCharacterUnlockedPanel.SetActive (true);
		ui.NewCharacterUnlockedPanelClick ();
		Assert.False (ui.newCharacterUnlockedPanel.activeSelf || ui.mainMenuPanel.activeSelf);
		Assert.True (ui.uICanvas.activeSelf && ui.characterSelectionMenuPanel.activeSelf && ui.characterSelectionMenuGOS.activeSelf);
		Assert.Equal (4, ui.scs.CharacterSelectionGOsAnimator.GetInteger ("selectedCharacter"));
		AssertUICamera ();
	}

	[Fact]
	public void LastCharacterUnlockedReturnsToTheMenuAndSetsStateEightOnlyAtSeven () {
		UFE.StartGame ();
		ui.lastCharacterUnlockedPanel.SetActive (true);
		PlayerPrefs.SetInt ("unlockedCharacterCount_JustFight", 59214);
		ui.LastCharacterUnlockedPanelClick ();
		// The animator reads 0 when never set, so this shows the handler set nothing at this
		// stored value.
		Assert.Equal (0, ui.scs.CharacterSelectionGOsAnimator.GetInteger ("selectedCharacter"));
		Assert.False (ui.lastCharacterUnlockedPanel.activeSelf || ui.characterSelectionMenuPanel.activeSelf);
		Assert.True (ui.uICanvas.activeSelf && ui.mainMenuPanel.activeSelf && ui.mainMenuGOs.activeSelf);
		AssertUICamera ();
		// The stored value expected to set state 8.
		PlayerPrefs.SetInt ("unlockedCharacterCount_JustFight", 69083);
		ui.LastCharacterUnlockedPanelClick ();
		Assert.Equal (8, ui.scs.CharacterSelectionGOsAnimator.GetInteger ("selectedCharacter"));
	}

	[Fact]
	public void ClickSoundPlaysOnlyWhileSoundFXIsOn () {
		// Only the first play counts, since the second happens with sound effects off.
		ui.PlayButtonClickSound ();
		UFE.SetSoundFX (false);
		ui.PlayButtonClickSound ();
		Assert.Equal (1, ui.ButtonClickAudioSource.playCount);
	}

	[Fact]
	public void LeaderboardButtonShowsTheLeaderboard () {
		ui.ShowLeaderboardButtonClick ();
		Assert.True (Social.leaderboardShown);
	}

	// The rules the jobs rest on.

	[Fact]
	public void StoredMuteValuesOtherThanZeroOrOneChangeNothing () {
		// 2 is neither the on value 0 nor the off value 1.
		foreach (string key in new[] { "MuteOn0Off1", "MuteSFXOn0Off1", "MuteMusicOn0Off1" }) {
			PlayerPrefs.SetInt (key, 2);
		}
		// A volume that Start would not set, so an unchanged 0.5 shows a stored 2 is ignored.
		AudioListener.volume = 0.5f;
		Launch ();
		foreach (string handler in new[] { "MuteSound", "MuteSFX", "MuteMusic", "PCP_SoundButtonClick", "PCP_SFXButtonClick", "PCP_MusicButtonClick" }) {
			Call (handler);
		}
		// Icons stay null as Scene.Load left them, since Start and every toggle do nothing for a
		// stored 2.
		Assert.All (new[] { ui.soundButtonImage, ui.PCP_SoundButtonImage, ui.sFXButtonImage, ui.PCP_SFXButtonImage, ui.musicButtonImage, ui.PCP_MusicButtonImage }, i => Assert.Null (i.sprite));
		Assert.Equal (0.5f, AudioListener.volume);
		Assert.Equal (2, PlayerPrefs.GetInt ("MuteOn0Off1"));
	}

	[Fact]
	public void SurvivalOpensOnlyAtSevenUnlocked () {
		// With this stored value Survival stays locked: the info panel replaces the buttons, and
		// no mode is stored, GetString giving empty for a missing key.
		PlayerPrefs.SetInt ("unlockedCharacterCount_JustFight", 59214);
		ui.MatchButtonClick ("Survival");
		Assert.True (ui.infoPanel.activeSelf);
		Assert.False (ui.mainMenuButtonsPanel.activeSelf || ui.characterSelectionMenuPanel.activeSelf);
		Assert.Same (ui.mainMenuSprite, ui.settingsButton.GetComponent<Image> ().sprite);
		Assert.Equal ("", PlayerPrefs.GetString ("gameMode_JustFight"));
		PlayerPrefs.SetInt ("unlockedCharacterCount_JustFight", 69083);
		// With this value Survival opens and the survival notification is hidden.
		ui.MatchButtonClick ("Survival");
		Assert.True (ui.characterSelectionMenuPanel.activeSelf);
		Assert.False (ui.ues.survivalButtonNotificationImageGO.activeSelf);
	}

	[Fact]
	public void FightButtonDoesNothingOnceTheStoredModeChanged () {
		// The fight click is expected to check the stored mode when clicked, so changing it after
		// choosing Campaign makes the click do nothing.
		ui.MatchButtonClick ("Campaign");
		PlayerPrefs.SetString ("gameMode_JustFight", "Warm Up");
		ui.fightButton.onClick.Invoke ();
		Assert.False (UFE.gameRunning);
		Assert.True (ui.characterSelectionMenuPanel.activeSelf);
	}

	[Fact]
	public void SettingsButtonPrefersButtonsThenSettingsWhenSeveralPanelsShow () {
		// All three panels start shown; the first click only hides the buttons, the second swaps
		// settings for buttons and leaves info shown.
		ui.settingsPanel.SetActive (true);
		ui.infoPanel.SetActive (true);
		ui.SettingsButtonClick ();
		Assert.False (ui.mainMenuButtonsPanel.activeSelf);
		Assert.True (ui.settingsPanel.activeSelf && ui.infoPanel.activeSelf);
		ui.SettingsButtonClick ();
		Assert.True (ui.mainMenuButtonsPanel.activeSelf && ui.infoPanel.activeSelf);
		Assert.False (ui.settingsPanel.activeSelf);
	}

	[Fact]
	public void ResumeWhileTheMatchRunsDoesNothing () {
		StartCampaignMatch ();
		// The pause panel is shown by hand while the match is not paused; ResumeGame must leave
		// it, acting only on a paused game.
		ui.pausePanel.SetActive (true);
		ui.ResumeGame ();
		Assert.True (ui.pausePanel.activeSelf);
	}

	[Fact]
	public void ComboListMapsInputsShowsNoComboTextAndDropsOldRows () {
		StartCampaignMatch ();
		// Each move is two directions then one button; rows are compared by their three images.
		ButtonPress[][] moves = {
			new[] { ButtonPress.None, ButtonPress.Back, ButtonPress.Button1 },
			new[] { ButtonPress.Up, ButtonPress.Down, ButtonPress.Button2 },
			new[] { ButtonPress.Forward, ButtonPress.Forward, ButtonPress.Button3 },
			new[] { ButtonPress.None, ButtonPress.None, ButtonPress.Button4 },
			new[] { ButtonPress.None, ButtonPress.None, ButtonPress.Button5 }
		};
		UFE.player1.moves = new[] { new MoveSetData { attackMoves = moves.Select (m => new MoveInfo { buttonSequence = m.Take (2).ToArray (), buttonExecution = m.Skip (2).ToArray () }).ToArray () } };
		ui.FillCombosList ();
		// The prefab's own sprite and texture, which a row keeps where an input has no image.
		Sprite rowImage = ui.combos3xItem.transform.GetChild (2).GetComponent<Image> ().sprite;
		Texture rowButton = ui.combos3xItem.transform.GetChild (4).GetComponent<RawImage> ().texture;
		// Forward and Button3 keep the prefab's images; None, Back, Up and Down map to joystick
		// sprites 0 to 3, Button1, 2, 4 and 5 to attack textures 0 to 3.
		Object[][] expected = {
			new Object[] { ui.joyStickSpriteArray[0], ui.joyStickSpriteArray[1], ui.attackButtonsTextureArray[0] },
			new Object[] { ui.joyStickSpriteArray[2], ui.joyStickSpriteArray[3], ui.attackButtonsTextureArray[1] },
			new Object[] { rowImage, rowImage, rowButton },
			new Object[] { ui.joyStickSpriteArray[0], ui.joyStickSpriteArray[0], ui.attackButtonsTextureArray[2] },
			new Object[] { ui.joyStickSpriteArray[0], ui.joyStickSpriteArray[0], ui.attackButtonsTextureArray[3] }
		};
		Assert.Equal (expected, Enumerable.Range (0, ui.combosItemListContent.childCount).Select (i => ui.combosItemListContent.GetChild (i)).Select (row => new Object[] {
			row.GetChild (2).GetComponent<Image> ().sprite, row.GetChild (3).GetComponent<Image> ().sprite, row.GetChild (4).GetComponent<RawImage> ().texture
		}));

		// A move with three directions is not listed, so the refill leaves no rows, shows the
		// no-combo text and drops the five earlier rows.
		UFE.player1.moves[0].attackMoves = new[] { new MoveInfo { buttonSequence = new ButtonPress[3], buttonExecution = new ButtonPress[1] } };
		ui.FillCombosList ();
		Assert.Equal (0, ui.combosItemListContent.childCount);
		Assert.True (ui.noComboText.gameObject.activeSelf);
		// Zero rows give height 0.
		Assert.Equal (new Vector2 (600, 0), ui.combosItemListContent.GetComponent<RectTransform> ().sizeDelta);
	}

	[Theory]
	[InlineData (9869, 2)]
	[InlineData (19738, 3)]
	[InlineData (39476, 5)]
	[InlineData (49345, 6)]
	[InlineData (59214, 7)]
	[InlineData (69083, 8)]
	[InlineData (0, -1)]
	[InlineData (78952, -1)]
	public void UnlockCountPicksTheAnimatorStateAndCountsOutsideOneToSevenLeaveIt (int stored, int state) {
		// Preset to -1 so a value the handler ignores shows as -1 rather than the animator's
		// default 0.
		ui.scs.CharacterSelectionGOsAnimator.SetInteger ("selectedCharacter", -1);
		// Each stored value is paired with the state it is expected to give; 0 and the last value
		// are expected to leave the state alone.
		PlayerPrefs.SetInt ("unlockedCharacterCount_JustFight", stored);
		ui.NewCharacterUnlockedPanelClick ();
		Assert.Equal (state, ui.scs.CharacterSelectionGOsAnimator.GetInteger ("selectedCharacter"));
	}
}
