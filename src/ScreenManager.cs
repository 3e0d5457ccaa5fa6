/*
 * On start, sets the reference width of each listed CanvasScaler from the main camera's aspect
 * ratio, keeping each scaler's own reference height.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenManager : MonoBehaviour {

	public CanvasScaler[] canvas;

	private void Start() {
		// Thresholds are checked widest first, so aspect 0.65 fails 0.75, matches 0.6 and gets
		// width 900; below 0.55 the widths stay unchanged.
		if (Camera.main.aspect >= 0.75f) {
			foreach (var c in canvas) {
				c.referenceResolution = new Vector2(1000, c.referenceResolution.y);
			}
		} else if (Camera.main.aspect >= 0.6f) {
			foreach (var c in canvas) {
				c.referenceResolution = new Vector2(900, c.referenceResolution.y);
			}
		} else if (Camera.main.aspect >= 0.55f) {
			foreach (var c in canvas) {
				c.referenceResolution = new Vector2(800, c.referenceResolution.y);
			}
		}
	}

}
