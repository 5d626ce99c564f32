/*
 * When an object named BatPrefab enters this trigger, its material alpha fades from 1 to 0 over
 * 0.2 s. Particle renderers on its children are then enabled and the game is finished as a loss.
 */
using UnityEngine;
using System.Collections;

public class GroundScript : MonoBehaviour {

	/// <summary>
	/// This flag is static and shared by every ground object, so only the first bat contact on any
	/// of them ends the game; each Start resets it.
	/// </summary>
	static private bool isStillActive = true;
	// Use this for initialization
	void Start () {
		isStillActive = true;
	}
	
	void OnTriggerEnter ( Collider other  )
	{
		if( isStillActive)
		{
			if(other.gameObject.name.Equals ("BatPrefab"))
			{
				isStillActive = false;
				StartCoroutine (hideBat(other.gameObject));
			}
		}
	}
	
	IEnumerator hideBat(GameObject batObject)
	{
		zaltevik.Interpolator interpo = new zaltevik.LinearInterpolator(0.2f, 1, 0);
		while( interpo.isFinished()==false )
		{
			Color color = batObject.gameObject.renderer.material.color;
			color.a = interpo.getValueAsFloat();
			batObject.gameObject.transform.renderer.material.color = color;
			yield return 0;
		}
		for(int i = 0; i < batObject.gameObject.transform.GetChildCount(); i++){
			if(batObject.gameObject.transform.GetChild(i).GetComponent<ParticleRenderer>()){
				batObject.gameObject.transform.GetChild(i).GetComponent<ParticleRenderer>().enabled = true;
			}
		}
		ZaltevikGameManager.instance.finishGameAndLose();
	}
}
