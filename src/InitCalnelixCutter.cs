/*
 * Runs one cut through the main camera's CalnelixCutter at Start, then disables the cutter object
 * and destroys the CutterInit object.
 */
using UnityEngine;

public class InitCalnelixCutter : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Camera.mainCamera.GetComponent<CalnelixCutter>().cutterObject.active = true;
		// Both fixed points sit at depth -20.
		Camera.mainCamera.GetComponent<CalnelixCutter>().setMouseUpAndDownPosition(new Vector3(-2.3f,-2.7f,-20f),new Vector3(2.6f,3.1f,-20f));
		Camera.mainCamera.GetComponent<CalnelixCutter>().tryToSplitObject();
		Camera.mainCamera.GetComponent<CalnelixCutter>().cutterObject.active = false;
		Destroy(GameObject.Find("CutterInit"));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
