// Stand-in for the Unity engine: a plain replacement that lets the game's scripts run outside Unity.
// Only the members that the scripts and the host in example/ call are here. Nothing is rendered;
// objects, components and assets are kept in memory, and PlayerPrefs in a plain text file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>A real copy of a GameObject, with its components and its children.</summary>
		public static GameObject Instantiate (GameObject original) {
			GameObject copy = original.Clone ();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static readonly List<GameObject> destroyed = new List<GameObject> ();

		/// <summary>As in Unity, the object goes at the end of the frame, not at once.</summary>
		public static void Destroy (GameObject obj) {
			destroyed.Add (obj);
		}

		/// <summary>Called by the host once a frame has run: takes the destroyed objects out of the scene.</summary>
		public static void EndOfFrame () {
			foreach (GameObject go in destroyed) {
				go.transform.SetParent (null, false);
				go.SetActive (false);
			}
			destroyed.Clear ();
		}
	}

	public class GameObject : Object {
		List<Component> components = new List<Component> ();
		bool active = true;

		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
		}

		public bool activeSelf { get { return active; } }

		public void SetActive (bool value) {
			active = value;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		/// <summary>A RectTransform takes the place of the plain Transform, as in Unity.</summary>
		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			if (c is Transform t && transform != null) {
				Transform old = transform;
				components[0] = transform = t;
				t.SetParent (old.parent, false);
				old.SetParent (null, false);
				foreach (Transform child in old.children.ToArray ()) {
					child.SetParent (t, false);
				}
			} else {
				components.Add (c);
			}
			return c;
		}

		internal GameObject Clone () {
			GameObject copy = (GameObject)MemberwiseClone ();
			copy.components = components.ConvertAll (c => c.CloneFor (copy));
			copy.transform = (Transform)copy.components[0];
			foreach (Transform child in transform.children) {
				child.gameObject.Clone ().transform.SetParent (copy.transform, false);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		internal virtual Component CloneFor (GameObject owner) {
			Component c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}
	}

	public class MonoBehaviour : Component {
	}

	/// <summary>Positions are kept as they are set; there is no local space, so worldPositionStays changes nothing.</summary>
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		internal Transform parent;
		internal List<Transform> children = new List<Transform> ();

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children[index];
		}

		public void SetParent (Transform newParent, bool worldPositionStays) {
			parent?.children.Remove (this);
			parent = newParent;
			newParent?.children.Add (this);
		}

		public void DetachChildren () {
			foreach (Transform child in children) {
				child.parent = null;
			}
			children.Clear ();
		}

		internal override Component CloneFor (GameObject owner) {
			Transform t = (Transform)base.CloneFor (owner);
			t.parent = null;
			t.children = new List<Transform> ();
			return t;
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public override string ToString () {
			return "(" + x + ", " + y + ")";
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString () {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString () {
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a.ToString ("0.###") + ")";
		}
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color (Color32 c) {
			return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public class Sprite : Object {
	}

	public class Texture : Object {
	}

	public class Material : Object {
	}

	public class AudioClip : Object {
	}

	/// <summary>No sound is made; the plays are counted.</summary>
	public class AudioSource : Component {
		public int playCount;

		public void Play () {
			playCount++;
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	/// <summary>Kept between runs in PlayerPrefs.txt in the working folder, one key=value a line.</summary>
	public static class PlayerPrefs {
		const string path = "PlayerPrefs.txt";
		static readonly Dictionary<string, string> values = File.Exists (path)
			? File.ReadAllLines (path).Where (l => l.Contains ('=')).ToDictionary (l => l.Substring (0, l.IndexOf ('=')), l => l.Substring (l.IndexOf ('=') + 1))
			: new Dictionary<string, string> ();

		public static int GetInt (string key) {
			return values.TryGetValue (key, out string s) && int.TryParse (s, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			SetString (key, value.ToString ());
		}

		public static string GetString (string key) {
			return values.TryGetValue (key, out string s) ? s : "";
		}

		public static void SetString (string key, string value) {
			values[key] = value;
			Save ();
		}

		public static void DeleteAll () {
			values.Clear ();
			Save ();
		}

		static void Save () {
			File.WriteAllLines (path, values.Select (kv => kv.Key + "=" + kv.Value));
		}
	}

	/// <summary>Opens no browser and ends nothing itself: the URL and the quits are recorded for the host.</summary>
	public static class Application {
		public static string openedURL;
		public static int quitCount;

		public static void OpenURL (string url) {
			openedURL = url;
		}

		public static void Quit () {
			quitCount++;
		}
	}

	/// <summary>Stand-in for the leaderboard and sign-in service, not rebuilt: it keeps that the leaderboard was asked for.</summary>
	public static class Social {
		public static bool leaderboardShown;

		public static void ShowLeaderboardUI () {
			leaderboardShown = true;
		}
	}

	public enum CameraClearFlags {
		Skybox = 1,
		SolidColor = 2
	}

	public class Camera : Component {
		public static Camera main;
		public CameraClearFlags clearFlags;
		public float fieldOfView;
	}

	public class Animator : Component {
		readonly Dictionary<string, int> integers = new Dictionary<string, int> ();

		public void SetInteger (string name, int value) {
			integers[name] = value;
		}

		public int GetInteger (string name) {
			return integers.TryGetValue (name, out int value) ? value : 0;
		}
	}
}

namespace UnityEngine.UI {

	public class Image : MonoBehaviour {
		public Sprite sprite;
	}

	public class RawImage : MonoBehaviour {
		public Texture texture;
	}

	public class Text : MonoBehaviour {
		public string text = "";
	}

	public class Button : MonoBehaviour {
		public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent ();
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction ();

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call) {
			listeners.Add (call);
		}

		public void RemoveAllListeners () {
			listeners.Clear ();
		}

		public void Invoke () {
			foreach (UnityAction call in listeners.ToArray ()) {
				call ();
			}
		}
	}
}
