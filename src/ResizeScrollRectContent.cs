using UnityEngine;

/// <summary>
/// Sizes a scroll view's content to fit its child rows, so that the list scrolls exactly as far as
/// it has rows.
/// </summary>
public class ResizeScrollRectContent : MonoBehaviour {

	/// <summary>
	/// "Vertical": the height is the rows times (item height plus spacing), plus padding, and the
	/// width the item's. "Horizontal": the same across.
	/// </summary>
	public void ResizeIt (float itemHeight, float itemWidth, float spacing, float padding, string direction) {
		int rows = transform.childCount;
		RectTransform rt = GetComponent<RectTransform> ();
		if (direction == "Vertical") {
			rt.sizeDelta = new Vector2 (itemWidth, rows * (itemHeight + spacing) + padding);
		} else if (direction == "Horizontal") {
			rt.sizeDelta = new Vector2 (rows * (itemWidth + spacing) + padding, itemHeight);
		}
	}
}
