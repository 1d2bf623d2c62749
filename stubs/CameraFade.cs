// Stand-in for CameraFade, the screen fade script: a plain replacement that keeps the last fade
// asked for. Nothing is drawn.
using UnityEngine;

public static class CameraFade {
	public static Color? lastColor;
	public static bool lastFadeIn;
	public static float lastDuration;

	public static void StartAlphaFade (Color color, bool isFadeIn, float duration) {
		lastColor = color;
		lastFadeIn = isFadeIn;
		lastDuration = duration;
	}
}
