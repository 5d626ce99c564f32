/*
 * Makes a collectible star. Start first lets a subclass set the flare settings through
 * initLensFlare, then applies the color to the object's LensFlare. Update pulses the flare's
 * brightness, and a trigger contact while the game runs counts the star and destroys the object.
 */
using UnityEngine;

// A star of the level: a pulsing lens flare, counted and gone when touched while the round runs.
public class ZaltevikStarScript : MonoBehaviour {
	public bool useOneStarSound;

	private Color mLensFlareColor = Color.white;
	private float mMinLensBrightness = 0f;
	private float mMaxLensBrightness = 1f;
	private LensFlare mLensFlare;

	protected void Start() {
		initLensFlare();
		mLensFlare = GetComponent<LensFlare>();
		if (mLensFlare) {
			mLensFlare.color = mLensFlareColor;
		}
	}

	protected void Update() {
		if (mLensFlare) {
			// The sine factor goes from 0 to 1 with a period of about 1.57 s. For example, with
			// min 0.2 and max 1 the brightness swings between 0.2 and 1.
			mLensFlare.brightness = mMinLensBrightness + (mMaxLensBrightness - mMinLensBrightness) * (0.5f + 0.5f * Mathf.Sin(Time.time * 4f));
		}
	}

	protected void OnTriggerEnter(Collider _other) {
		if (checkStarCollision(_other) && ZaltevikGameManager.gameMode == ZaltevikGameManager.GAME_MODE.RUNNING) {
			int _nbStars = ZaltevikGameManager.instance.addStar();
			// Without useOneStarSound, the count returned by addStar is appended to the name, so 2
			// gives star2.
			ZaltevikAudioManager.instance.PlaySound(useOneStarSound ? "star" : "star" + _nbStars, ZaltevikAudioManager.SOUND_TYPE.NORMAL);
			Destroy(gameObject);
		}
	}

	public virtual void initLensFlare() {
	}

	public void setLensFlareColor(Color _color) {
		mLensFlareColor = _color;
	}

	public void setMinLensBrightness(float _brightness) {
		mMinLensBrightness = _brightness;
	}

	public void setMaxLensBrightness(float _brightness) {
		mMaxLensBrightness = _brightness;
	}

	// any collider counts unless a subclass says otherwise
	public virtual bool checkStarCollision(Collider _other) {
		return true;
	}
}
