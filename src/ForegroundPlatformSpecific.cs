/*
 * Rescales and nudges this object on Awake to match the screen ratio.
 */
using UnityEngine;

public class ForegroundPlatformSpecific : MonoBehaviour {
	
	void Awake () {
		if (ZaltevikUIManager.instance.realScreenRatio >= 1.67f) {
			transform.localScale = new Vector3(37f,1,7.4f);
		}
		else if (ZaltevikUIManager.instance.realScreenRatio >= 1.5f) {
		}
		else if (ZaltevikUIManager.instance.realScreenRatio >= 1.33f) {
			transform.localScale = new Vector3(45f,1,9f);
			transform.position += new Vector3(0,-0.1f,0);
		}
	}
}
