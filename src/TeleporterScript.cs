/*
 * Objects on layer 10 that enter this trigger are shrunk on x and z to 0 over 0.2 s. They are then
 * moved to mDestinationMagicHole's x and y, keeping their z, and grown back over 0.2 s.
 */
using UnityEngine;
using System.Collections;

public class TeleporterScript : MonoBehaviour {

	public GameObject mDestinationMagicHole;
	/// <summary>
	/// The flag blocks a new teleport while the shrink runs; it is cleared as soon as the grow
	/// coroutine starts.
	/// </summary>
	private bool isAnimationRunning = false;

	void OnTriggerEnter ( Collider other  )
	{
		if(other.gameObject.layer != 10)
			return;
		StartCoroutine( LaunchReSize(other.gameObject, other.transform.localScale.x, 0* other.transform.localScale.x ));
	}

	IEnumerator LaunchReSize(GameObject _GameObject, float _MaxFactor, float _MinFactor)
	{
		if(isAnimationRunning==false)
		{
		isAnimationRunning = true;
		ZaltevikAudioManager.instance.PlaySound( "teleporter", ZaltevikAudioManager.SOUND_TYPE.NORMAL );

		// Yielding on the started coroutine waits for the shrink to finish before the move.
		yield return StartCoroutine(ReSize(_GameObject, 0.2f, _MaxFactor, _MinFactor));
		_GameObject.transform.position = new Vector3 (mDestinationMagicHole.transform.position.x, mDestinationMagicHole.transform.position.y, _GameObject.transform.position.z);
		StartCoroutine(ReSize(_GameObject, 0.2f, _MinFactor, _MaxFactor));
		
		isAnimationRunning = false;
		}
	}
	
	IEnumerator ReSize (GameObject _GameObject, float _Time, float _MaxFactor, float _MinFactor)
	{
		zaltevik.Interpolator interpoScale = new zaltevik.LinearInterpolator(_Time, _MaxFactor, _MinFactor);
		while( interpoScale.isFinished()==false )
		{
			// Both x and z take the one value, so after the grow z equals the old x scale. For
			// example, (2,1,3) becomes (2,1,2).
			_GameObject.transform.localScale = new Vector3(interpoScale.getValueAsFloat(), _GameObject.transform.localScale.y, interpoScale.getValueAsFloat());
			yield return 0;
		}
	}
}
