/*
 * When an object named BatPrefab that carries this script enters the trigger of one named
 * HousePrefab, and the game is both running and playing, a sound plays. A coroutine then shrinks
 * the bat to zero scale over 0.5 s while sliding its x and y to the house's position and keeping
 * its z. When the shrink ends, the bat is destroyed and the game is finished as a win.
 */
using UnityEngine;
using System.Collections;

public class BatScript : MonoBehaviour {

	void  OnTriggerEnter ( Collider other  )
	{
		if( gameObject.name.Equals ("BatPrefab") && other.gameObject.name.Equals ("HousePrefab"))
		{
			if( ZaltevikGameManager.gameMode == ZaltevikGameManager.GAME_MODE.RUNNING && ZaltevikGameManager.gameState == ZaltevikGameManager.GAME_STATE.PLAYING )
			{
				ZaltevikAudioManager.instance.PlaySound( "bt_back", ZaltevikAudioManager.SOUND_TYPE.NORMAL );
				StartCoroutine (scaleGameObject(this.transform.localScale, Vector3.zero, this.transform.position.x, other.transform.position.x, this.transform.position.y, other.transform.position.y));
			}
		}
	}

	public IEnumerator scaleGameObject(Vector3 maxScale, Vector3 minScale, float maxPX, float minPX, float maxPY, float minPY)
	{
		zaltevik.Interpolator interpoScale = new zaltevik.LinearInterpolator(0.5f, maxScale, minScale);
		zaltevik.Interpolator interpoPositionX = new zaltevik.LinearInterpolator(0.5f, maxPX, minPX);
		zaltevik.Interpolator interpoPositionY = new zaltevik.LinearInterpolator(0.5f, maxPY, minPY);

		// The body is made kinematic so that physics no longer moves the bat while the coroutine
		// sets its transform each frame.
		this.gameObject.rigidbody.isKinematic = true;
		while( interpoScale.isFinished()==false && interpoPositionX.isFinished()==false && interpoPositionY.isFinished()==false )
		{
			this.gameObject.transform.localScale = interpoScale.getValueAsVector3();
			this.gameObject.transform.position = new Vector3(interpoPositionX.getValueAsFloat(), interpoPositionY.getValueAsFloat(), this.gameObject.transform.position.z);
			yield return 0;
		}
		Destroy(this.gameObject, 0.005f);
		ZaltevikGameManager.instance.finishGameAndWin();
	}
}
