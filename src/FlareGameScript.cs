/*
 * Gives the inherited star lens flare a yellow colour and a very low brightness range.
 */
using UnityEngine;

public class FlareGameScript : ZaltevikStarScript {

	public override void initLensFlare()
	{
		setLensFlareColor(Color.yellow);
		setMinLensBrightness(0.0002f);
		setMaxLensBrightness(0.0003f);
	}
}
