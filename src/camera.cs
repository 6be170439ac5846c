using UnityEngine;

public class camera : MonoBehaviour {
	// Sets the orthographic size so that a width x height area fits the screen.
	public void AutoScreenSizer (float width, float height) {
		Camera c = GetComponent<Camera>();
		c.orthographicSize = Mathf.Max(height, width / c.aspect) / 2;
	}
}
