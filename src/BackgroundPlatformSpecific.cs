/*
 * Shifts this object's position on Awake according to the screen ratio.
 */
using UnityEngine;

public class BackgroundPlatformSpecific : MonoBehaviour {
	
	void Awake () {
		if (ZaltevikUIManager.instance.realScreenRatio >= 1.67f) {
			transform.position += new Vector3(0,0,0);
		}
		else if (ZaltevikUIManager.instance.realScreenRatio >= 1.5f) {
		}
		else if (ZaltevikUIManager.instance.realScreenRatio >= 1.33f) {
			// Ratios from 1.33 up to under 1.5 move it up 1.5 units.
			transform.position += new Vector3(0,1.5f,0);
		}
	}
}
