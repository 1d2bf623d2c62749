/*
 * Builds the menu scene by reflection over UpdateUIScript's public fields. Each GameObject field
 * gets a new object named after the field, active only if listed in activeAtLoad; each Component
 * field gets a new object carrying that component (a Button also gets an Image); each asset field
 * gets a new asset named after it; and each array field gets a new array whose asset elements are
 * named by index. It then builds the combo row prefab, the list content, the touch controls, the
 * helper scripts' state and the camera, and resets the engine and the static values the host
 * prints.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu scene, as Unity would load it: one GameObject per field of UpdateUIScript, named after
/// the field and carrying the component that the field's type needs, assets named after their
/// field, and the engine as it is at launch.
/// </summary>
public static class Scene {

	/// <summary>
	/// Only these GameObject fields start active; objects made for Component fields keep
	/// GameObject's default of active.
	/// </summary>
	static readonly string[] activeAtLoad = { "uICanvas", "mainMenuPanel", "mainMenuButtonsPanel", "mainMenuGOs", "controlFreakGO", "combos3xItem" };

	/// <summary>
	/// List position is each fighter's index in UFE.config.characters and also picks its moves in
	/// Moves.
	/// </summary>
	static readonly string[] characterNames = { "Kenji", "Mara", "Dax", "Rune", "Sola", "Brakk", "Yuki", "Orin" };

	public static UpdateUIScript Load () {
		// The script gets its own GameObject, so its gameObject is set before any field is filled.
		UpdateUIScript ui = new GameObject ("UI").AddComponent<UpdateUIScript> ();
		foreach (FieldInfo f in typeof (UpdateUIScript).GetFields ()) {
			Type t = f.FieldType;
			if (t == typeof (GameObject)) {
				GameObject go = new GameObject (f.Name);
				go.SetActive (activeAtLoad.Contains (f.Name));
				f.SetValue (ui, go);
			} else if (typeof (Component).IsAssignableFrom (t)) {
				GameObject go = new GameObject (f.Name);
				// The Image lets the host and the tests read a Button's sprite through
				// GetComponent<Image>.
				if (t == typeof (Button)) {
					go.AddComponent<Image> ();
				}
				// A Transform field takes the object's existing transform, because adding another
				// Transform would replace it.
				f.SetValue (ui, t == typeof (Transform) ? go.transform : go.AddComponent (t));
			} else if (typeof (UnityEngine.Object).IsAssignableFrom (t)) {
				f.SetValue (ui, Asset (t, f.Name));
			} else if (t.IsArray) {
				// Arrays whose field name starts with joyStick or attack get four slots, all
				// others eight; e.g. joyStickSpriteArray has indices 0 to 3.
				Array items = Array.CreateInstance (t.GetElementType (), f.Name.StartsWith ("joyStick") || f.Name.StartsWith ("attack") ? 4 : 8);
				// The element type is tested in the loop condition, so arrays of non-asset
				// elements are created but left at their defaults.
				for (int i = 0; i < items.Length && typeof (UnityEngine.Object).IsAssignableFrom (t.GetElementType ()); i++) {
					items.SetValue (Asset (t.GetElementType (), f.Name + "[" + i + "]"), i);
				}
				f.SetValue (ui, items);
			}
		}

		// The combo row prefab: description, an icon, two directions and the attack button.
		ui.combos3xItem.AddComponent<RectTransform> ().sizeDelta = new Vector2 (600, 80);
		// This order fixes each part's child index, which Program.Screen and the tests read by
		// position.
		string[] parts = { "description", "icon", "direction1", "direction2", "attackButton" };
		Sprite rowImage = (Sprite)Asset (typeof (Sprite), "comboRowImage");
		for (int i = 0; i < parts.Length; i++) {
			GameObject part = new GameObject (parts[i]);
			// Index 0 gets a Text, 1 to 3 an Image sharing the comboRowImage sprite, 4 a RawImage
			// with comboRowButton; these shared names mark a row image that was left as the
			// prefab's.
			if (i == 0) {
				part.AddComponent<Text> ();
			} else if (i < 4) {
				part.AddComponent<Image> ().sprite = rowImage;
			} else {
				part.AddComponent<RawImage> ().texture = (Texture)Asset (typeof (Texture), "comboRowButton");
			}
			part.transform.SetParent (ui.combos3xItem.transform, false);
		}
		GameObject content = ui.combosItemListContent.gameObject;
		// Adding a RectTransform replaces the object's plain Transform, which the field still
		// holds, so the field is set to the new one.
		ui.combosItemListContent = content.AddComponent<RectTransform> ();
		content.AddComponent<ResizeScrollRectContent> ();

		TouchController tc = ui.controlFreakGO.AddComponent<TouchController> ();
		tc.sticks = new[] { new TouchStick () };
		// One stick and two zones, each enabled by TouchControl's default.
		tc.touchZones = new[] { new TouchZone (), new TouchZone () };

		// Two swipe flags, both false.
		ui.scs.triggerBools = new bool[2];
		// The animator's selectedCharacter reads 0 until something sets it.
		ui.scs.CharacterSelectionGOsAnimator = ui.characterSelectionMenuGOS.AddComponent<Animator> ();
		ui.ues.survivalButtonNotificationImageGO = new GameObject ("survivalButtonNotificationImageGO");
		ui.ues.HeartbeatAudioSourceGO = new GameObject ("HeartbeatAudioSourceGO");
		// The notification object stays active; only the heartbeat starts inactive.
		ui.ues.HeartbeatAudioSourceGO.SetActive (false);

		// The UI camera pose Camera.main starts at, which the tests compare against after a match.
		ui.UICameraTransformGO.position = new Vector3 (0, 1, -10);
		ui.UICameraTransformGO.rotation = new Quaternion (0, 0, 0, 1);
		Camera.main = new GameObject ("Main Camera").AddComponent<Camera> ();
		Camera.main.clearFlags = CameraClearFlags.Skybox;
		Camera.main.transform.position = ui.UICameraTransformGO.position;
		Camera.main.transform.rotation = ui.UICameraTransformGO.rotation;
		Camera.main.fieldOfView = 60f;

		// Fighter i has 1000 + 50·i life points, e.g. index 2 has 1100; stages are named Stage 1
		// to Stage 9 at indices 0 to 8.
		UFE.Init (new UFEConfig {
			characters = characterNames.Select ((name, i) => new Character {
				characterName = name,
				lifePoints = 1000 + 50 * i,
				currentLifePoints = 1000 + 50 * i,
				moves = new[] { new MoveSetData { attackMoves = Moves (name, i) } }
			}).ToArray (),
			stages = Enumerable.Range (1, 9).Select (i => new Stage { stageName = "Stage " + i }).ToArray ()
		});
		// Static values are reset so each load in the same process, as every test does, starts
		// clean.
		AudioListener.volume = 1f;
		Application.openedURL = null;
		Application.quitCount = 0;
		CameraFade.lastColor = null;
		Social.leaderboardShown = false;
		return ui;
	}

	static UnityEngine.Object Asset (Type type, string name) {
		// Needs a public parameterless constructor, which every asset class in UnityEngine here
		// has.
		UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance (type);
		asset.name = name;
		return asset;
	}

	/// <summary>Each fighter has moves of two direction inputs and moves of other counts.</summary>
	static MoveInfo[] Moves (string name, int i) {
		// Index 0 is None, so the i % 5 choices can give a move with a no-direction input.
		ButtonPress[] directions = { ButtonPress.None, ButtonPress.Back, ButtonPress.Up, ButtonPress.Down, ButtonPress.Forward };
		// Only Rush and Sky Drop have two directions; for i = 0 Rush is None then Down with
		// Button1, for i = 3 it is Down then Back with Button4.
		return new[] {
			new MoveInfo { description = name + " Rush", buttonSequence = new[] { directions[i % 5], directions[(i + 3) % 5] }, buttonExecution = new[] { ButtonPress.Button1 + i % 5 } },
			new MoveInfo { description = "Jab", buttonSequence = new ButtonPress[0], buttonExecution = new[] { ButtonPress.Button1 } },
			new MoveInfo { description = "Spinning Heel", buttonSequence = new[] { ButtonPress.Down, ButtonPress.Back, ButtonPress.Forward }, buttonExecution = new[] { ButtonPress.Button4 } },
			new MoveInfo { description = "Sky Drop", buttonSequence = new[] { ButtonPress.Up, ButtonPress.Down }, buttonExecution = new[] { ButtonPress.Button2 + i % 4 } }
		};
	}
}
