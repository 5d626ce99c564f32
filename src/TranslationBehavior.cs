/*
 * While the game mode is RUNNING, moves the object along its local y or x axis at Factor units per
 * second. The direction reverses on entering a trigger named "Max" or "Min". For example, 0.05 at
 * 60 fps is about 0.00083 per frame.
 */
using UnityEngine;

public class TranslationBehavior : MonoBehaviour
{
	public bool	isToYTranslate;
	
	public GameObject	MaxTranslation;
	public GameObject	MinTranslation;

	private bool		UpTranslate		= true;
	private bool		RightTranslate	= true;
	public	float		Factor			= 0.05f;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	void Update ()
	{
		if( ZaltevikGameManager.gameMode == ZaltevikGameManager.GAME_MODE.RUNNING)
		{
			if(isToYTranslate)
			{
				if( UpTranslate)
				{
					YTranslate(Factor);
				}
				else
				{
					YTranslate(-Factor);
				}
			}
			else
			{
				if( RightTranslate)
				{
					// On x, RightTranslate true moves toward negative x, so reaching "Max" flips
					// movement to positive x.
					XTranslate(-Factor);
				}
				else
				{
					XTranslate(Factor);
				}			
			}
		}
	}
	
	void OnTriggerEnter ( Collider other  )
	{
		if( other.gameObject.name.Equals ("Max"))
		{
			if(isToYTranslate)
			{
				UpTranslate = false;
			}
			else
				RightTranslate = false;
		}
		else if( other.gameObject.name.Equals ("Min"))
		{
			if(isToYTranslate)
			{
				UpTranslate = true;
			}
			else
				RightTranslate = true;
		}
	}
	
	void XTranslate(float factor)
	{
		transform.Translate(new Vector3(factor*Time.deltaTime, 0f,0f));
	}
	
	void YTranslate(float factor)
	{
		transform.Translate(new Vector3(0f, factor*Time.deltaTime,0f));
	}
}
