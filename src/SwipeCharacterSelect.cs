using UnityEngine;

/// <summary>
/// The character selection's swipe state: one trigger flag for each queued swipe, and the animator
/// that shows the selected character. UpdateUIScript clears the flags and sets the animator state.
/// </summary>
public class SwipeCharacterSelect : MonoBehaviour {

	public bool[] triggerBools;

	public Animator CharacterSelectionGOsAnimator;
}
