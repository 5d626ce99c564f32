/*
 * When an object named BatPrefab enters this trigger, the SpiderAnimation component is removed and
 * this object rises to y = 12.5 over 2 s. At the same time, Door spins two full turns about z and
 * shrinks to zero.
 */
using UnityEngine;
using System.Collections;

public class KeyScript : MonoBehaviour {
	public GameObject Door;
	/// <summary>
	/// The flag stops a second rise coroutine from starting while one is still running.
	/// </summary>
	private bool spiderAnimationRunning = false;

	void OnTriggerEnter ( Collider other  )
	{
		if( other.gameObject.name.Equals ("BatPrefab"))
		{
			Destroy (this.GetComponent ("SpiderAnimation"));
			StartCoroutine(spiderExit());
			StartCoroutine(broomRotationAnimation());
			StartCoroutine(broomScaleAnimation());
			
			if(Door.gameObject.transform.GetChildCount()==1){
				if(Door.gameObject.transform.GetChild(0).GetComponent<ParticleRenderer>()){
					// When Door has exactly one child with a particle renderer, its animator is
					// set to destroy itself.
					Door.gameObject.transform.GetChild(0).GetComponent<ParticleAnimator>().autodestruct = true;
				}
			}
		}
	}
	
	IEnumerator spiderExit()
	{
		if(spiderAnimationRunning==false)
		{
		spiderAnimationRunning = true;
		zaltevik.Interpolator interpo = new zaltevik.LinearInterpolator(2, transform.position.y, 12.5f);
		while( interpo.isFinished()==false )
		{
			transform.position = new Vector3(this.transform.position.x, interpo.getValueAsFloat(), this.transform.position.z);
			yield return 0;
		}
		spiderAnimationRunning = false;
		}
	}
	
	IEnumerator broomRotationAnimation()
    {
    	// The collider is removed first, so the door stops colliding while it spins and shrinks.
    	Destroy(Door.collider);
    	// Euler angles are interpolated instead of quaternions, so z passes through all 720°
    	// rather than taking the shortest rotation.
    	zaltevik.Interpolator interpo = new zaltevik.LinearInterpolator(2, Door.transform.rotation.eulerAngles, Door.transform.rotation.eulerAngles+new Vector3(0,0,720));
        Quaternion quater = Quaternion.identity;
        while( interpo.isFinished()==false )
		{
        	quater.eulerAngles = interpo.getValueAsVector3();
        	Door.transform.rotation = quater;
        	yield return 0;
		}
    }
    
    IEnumerator broomScaleAnimation()
    {
    	zaltevik.Interpolator interpo = new zaltevik.LinearInterpolator(2, Door.transform.localScale, Vector3.zero);
		while( interpo.isFinished()==false )
		{
        	Door.transform.localScale = interpo.getValueAsVector3();
        	yield return 0;
		}
    }
}
