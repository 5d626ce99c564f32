using UnityEngine;

/// <summary>
/// Red star flare with brightness 0.5–1 and a single star sound; only BatPrefab counts as a
/// collision.
/// </summary>
public class StarScript : ZaltevikStarScript {

	override public void initLensFlare()
	{
		setLensFlareColor(Color.red);
		setMinLensBrightness(0.5f);
		setMaxLensBrightness(1);
		useOneStarSound = true;
	}
	
	override public bool checkStarCollision(Collider other)
	{
		if(other.gameObject.name.Equals("BatPrefab"))
		{return true;}
		return false;
	}
}
