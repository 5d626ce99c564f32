/*
 * Fits the main camera's orthographic size to the screen ratio on Awake.
 */
using UnityEngine;

public class CameraPlatformSpecific : MonoBehaviour {

	void Awake () {
		if (ZaltevikUIManager.instance.realScreenRatio >= 1.67f) {
			Camera.mainCamera.orthographicSize = 9.4f;
		}
		else if (ZaltevikUIManager.instance.realScreenRatio >= 1.5f) {
			Camera.mainCamera.orthographicSize = 10f;
		}
		else if (ZaltevikUIManager.instance.realScreenRatio >= 1.33f) {
			Camera.mainCamera.transform.position += new Vector3(0,0.5f,0);
			Camera.mainCamera.orthographicSize = 12.5f;
		}
	}
}
