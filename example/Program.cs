/*
 * Runs the menu script as a console program: Scene.Load builds the scene, Start is sent once, and
 * each input line then names a public handler to invoke or a Button field to click. Every command
 * is followed by one frame (Update, then the objects destroyed during it are taken out) and a
 * print. Screen turns the whole state into labelled text lines, using reflection over the script's
 * public fields plus fixed lines for the combo rows, helper scripts, touch controls, camera and
 * engine. Print compares them with the previous screen kept in `shown` and writes only new,
 * changed or vanished lines. The loop stops when input ends or Application.Quit has been called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part as host: loads the scene, calls Start once, then for each line of standard input
/// calls the handler or clicks the button it names, runs one frame and prints what changed.
/// </summary>
public static class Program {

	/// <summary>
	/// The screen as last printed, keyed by label; it is empty before the first Print, so that
	/// print lists every line.
	/// </summary>
	static Dictionary<string, string> shown = new Dictionary<string, string> ();

	public static void Main () {
		UpdateUIScript ui = Scene.Load ();
		Message (ui, "Start");
		Print (ui);
		string line;
		// quitCount is tested before ReadLine, so a Quit during Start or the previous command ends
		// the loop without reading another line.
		while (Application.quitCount == 0 && (line = Console.ReadLine ()) != null) {
			Click (ui, line);
			Frame (ui);
			Print (ui);
		}
	}

	/// <summary>Calls one of the script's engine messages (Start, Update), which are private.</summary>
	public static void Message (UpdateUIScript ui, string name) {
		// Only private instance methods are found with these flags; Start and Update are the names
		// passed here and from the tests.
		typeof (UpdateUIScript).GetMethod (name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke (ui, null);
	}

	public static void Frame (UpdateUIScript ui) {
		Message (ui, "Update");
		// Runs after Update, so objects destroyed by the command or by Update are detached and
		// deactivated before Print reads the screen.
		UnityEngine.Object.EndOfFrame ();
	}

	/// <summary>`NAME` or `NAME ARGUMENT`: a public handler, called as a button would, or a button field, clicked.</summary>
	static void Click (UpdateUIScript ui, string line) {
		// A split count of 2 keeps everything after the first space as one argument, e.g.
		// "MatchButtonClick Warm Up" gives the handler MatchButtonClick and the argument "Warm
		// Up".
		string[] words = line.Trim ().Split (' ', 2);
		// A bare name gives an empty argument, which is still passed if the handler takes one
		// parameter.
		string argument = words.Length > 1 ? words[1] : "";
		// DeclaredOnly keeps inherited public methods such as GetComponent from being taken as
		// commands.
		MethodInfo handler = typeof (UpdateUIScript).GetMethod (words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		try {
			if (handler != null) {
				// A one-parameter handler gets the argument as a string; a parameterless handler
				// is invoked with no arguments.
				handler.Invoke (ui, handler.GetParameters ().Length == 1 ? new object[] { argument } : null);
			} else if (typeof (UpdateUIScript).GetField (words[0])?.GetValue (ui) is Button button) {
				// Runs the button's current listeners as a click would, which reaches behaviour
				// added with AddListener, such as the fight button's.
				button.onClick.Invoke ();
			} else {
				// The frame and print still run after an unknown name.
				Console.WriteLine ("unknown: " + words[0]);
			}
		} catch (TargetInvocationException e) {
			// As in Unity, a handler's exception is logged and the game goes on.
			Console.WriteLine ("error: " + e.InnerException.Message);
		}
	}

	static void Print (UpdateUIScript ui) {
		Dictionary<string, string> now = Screen (ui);
		foreach (KeyValuePair<string, string> line in now) {
			// A line is printed when its label is new or its text differs; unchanged lines stay
			// silent.
			if (!shown.TryGetValue (line.Key, out string old) || old != line.Value) {
				Console.WriteLine (line.Key + ": " + line.Value);
			}
		}
		// Labels that were on the last screen but not on this one are reported as gone, e.g. combo
		// row labels after the list gets shorter.
		foreach (string key in shown.Keys.Except (now.Keys)) {
			Console.WriteLine (key + ": (gone)");
		}
		// Replaced rather than merged, so the next diff compares against exactly this screen.
		shown = now;
	}

	static Dictionary<string, string> Screen (UpdateUIScript ui) {
		Dictionary<string, string> lines = new Dictionary<string, string> ();
		// GetFields with no flags returns the public fields, static ones included; each that holds
		// a GameObject or a Component gives one line named after the field.
		foreach (FieldInfo f in typeof (UpdateUIScript).GetFields ()) {
			object value = f.GetValue (ui);
			// A Component field is reported through its GameObject, so the active flag shown is
			// the object's.
			GameObject go = value as GameObject ?? (value as Component)?.gameObject;
			// Fields holding assets, arrays, plain values or null are skipped.
			if (go == null) {
				continue;
			}
			string s = go.activeSelf ? "active" : "inactive";
			// A Button shows the sprite of the Image on its own GameObject, which Scene.Load adds
			// to every Button field.
			Image image = value is Button ? go.GetComponent<Image> () : value as Image;
			if (image != null) {
				s += ", sprite " + Name (image.sprite);
			} else if (value is RawImage raw) {
				s += ", texture " + Name (raw.texture);
			} else if (value is Text text) {
				// Newlines are escaped, so a multi-line text stays on one output line.
				s += ", text \"" + text.text.Replace ("\n", "\\n") + "\"";
			}
			lines[f.Name] = s;
		}

		Transform content = ui.combosItemListContent;
		for (int i = 0; i < content.childCount; i++) {
			Transform row = content.GetChild (i);
			// Children are read by position, in the order of the row prefab built in Scene.Load: 0
			// the description Text, 1 the icon, 2 and 3 the direction Images, 4 the attack
			// RawImage.
			lines["combo row " + (i + 1)] = "\"" + row.GetChild (0).GetComponent<Text> ().text + "\", "
				+ Name (row.GetChild (2).GetComponent<Image> ().sprite) + " " + Name (row.GetChild (3).GetComponent<Image> ().sprite) + ", "
				+ Name (row.GetChild (4).GetComponent<RawImage> ().texture) + ", child 1 " + (row.GetChild (1).gameObject.activeSelf ? "shown" : "hidden");
		}
		// Shown so the effect of resizing the list to its rows can be seen.
		lines["combo list size"] = content.GetComponent<RectTransform> ().sizeDelta.ToString ();
		lines["scs"] = "triggers " + string.Join (" ", ui.scs.triggerBools) + ", selectedCharacter " + ui.scs.CharacterSelectionGOsAnimator.GetInteger ("selectedCharacter");
		lines["ues"] = "isRunning " + ui.ues.isRunning + ", survival notification " + On (ui.ues.survivalButtonNotificationImageGO.activeSelf) + ", heartbeat " + On (ui.ues.HeartbeatAudioSourceGO.activeSelf);
		// Only the first stick is reported; every touch zone is listed in order.
		TouchController tc = ui.controlFreakGO.GetComponent<TouchController> ();
		lines["touch controls"] = "stick " + On (tc.sticks[0].enabled) + ", zones " + string.Join (" ", tc.touchZones.Select (z => On (z.enabled)));
		lines["camera"] = Camera.main.clearFlags + ", position " + Camera.main.transform.position + ", field of view " + Camera.main.fieldOfView;

		// Players and stage are read only while a match runs, since EndGame sets them to null.
		lines["UFE match"] = UFE.gameRunning ? UFE.player1.characterName + " vs " + UFE.player2.characterName + " on " + UFE.stage.stageName : "none";
		lines["UFE paused"] = UFE.isPaused ().ToString ();
		lines["UFE CPU"] = "player 1 " + UFE.cpu[0] + ", player 2 " + UFE.cpu[1];
		lines["UFE music"] = Name (UFE.music) + ", volume " + UFE.musicVolume + ", " + On (UFE.musicOn);
		lines["UFE sound FX"] = "volume " + UFE.soundFXVolume + ", " + On (UFE.soundFXOn);
		lines["AudioListener.volume"] = AudioListener.volume.ToString ();
		// lastColor stays null until the first StartAlphaFade, so "none" means no fade since the
		// scene was loaded.
		lines["last fade"] = CameraFade.lastColor == null ? "none" : CameraFade.lastColor + (CameraFade.lastFadeIn ? " in, " : " out, ") + CameraFade.lastDuration + "s";
		lines["last URL opened"] = Application.openedURL ?? "none";
		lines["click sound played"] = ui.ButtonClickAudioSource.playCount + " times";
		lines["leaderboard"] = Social.leaderboardShown ? "asked for" : "not asked for";
		return lines;
	}

	static string Name (UnityEngine.Object asset) {
		return asset == null ? "none" : asset.name;
	}

	static string On (bool on) {
		return on ? "on" : "off";
	}
}
