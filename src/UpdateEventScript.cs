using UnityEngine;

/// <summary>
/// The match's event state: whether a match is running, the survival button's notification and the
/// heartbeat sound. UpdateUIScript clears them on every way back to the menus.
/// </summary>
public class UpdateEventScript : MonoBehaviour {

	public bool isRunning;

	public GameObject survivalButtonNotificationImageGO;

	public GameObject HeartbeatAudioSourceGO;
}
