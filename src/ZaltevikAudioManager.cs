/*
 * Plays one-shot effects and a looping music track through two AudioSources on one object, and
 * keeps both on/off switches as PlayerPrefs ints. The instance getter finds or attaches the
 * component, Awake creates the two sources, and Start applies the saved music switch. Each setter
 * writes its pref, and the music setter also starts or stops playback at once.
 */
using UnityEngine;

// Sound effects and looping music, each switched on or off in PlayerPrefs.
public class ZaltevikAudioManager : MonoBehaviour {
	private static ZaltevikAudioManager so_Instance = null;
	public static ZaltevikAudioManager instance {
		get {
			if (so_Instance == null) {
				// Reuses any component already in the scene; otherwise it is added to the
				// "UIManager" object when one exists, or to a new object.
				so_Instance = FindObjectOfType(typeof(ZaltevikAudioManager)) as ZaltevikAudioManager;
				if (so_Instance == null) {
					ZaltevikUtil.showLog("Could not locate an ZaltevikAudioManager object. Creating one...");
					GameObject _object = GameObject.Find("UIManager");
					if (_object == null) {
						_object = new GameObject("ZaltevikAudioManager");
					}
					so_Instance = _object.AddComponent(typeof(ZaltevikAudioManager)) as ZaltevikAudioManager;
				}
			}
			return so_Instance;
		}
	}

	public enum SOUND_TYPE {
		NORMAL
	}

	private AudioSource mSoundSource;
	private AudioSource mMusicSource;

	protected void Awake() {
		mSoundSource = gameObject.AddComponent<AudioSource>();
		mMusicSource = gameObject.AddComponent<AudioSource>();
		mMusicSource.loop = true;
		mMusicSource.clip = Resources.Load("music", typeof(AudioClip)) as AudioClip;
	}

	protected void Start() {
		updateMusic();
	}

	public void PlaySound(string _name, SOUND_TYPE _type) {
		if (!isSoundOn()) {
			return;
		}
		// The clip is loaded by name on every call; a missing one is logged and skipped.
		AudioClip _clip = Resources.Load(_name, typeof(AudioClip)) as AudioClip;
		if (_clip == null) {
			ZaltevikUtil.showLog("Sound '" + _name + "' doesn't exist...", 1);
			return;
		}
		mSoundSource.PlayOneShot(_clip);
	}

	public bool isSoundOn() {
		// An absent key reads as 1, so sound and music start out on.
		return PlayerPrefs.GetInt("SOUND_ON", 1) == 1;
	}

	public void setSoundOn(bool _on) {
		PlayerPrefs.SetInt("SOUND_ON", _on ? 1 : 0);
	}

	public bool isMusicOn() {
		return PlayerPrefs.GetInt("MUSIC_ON", 1) == 1;
	}

	public void setMusicOn(bool _on) {
		PlayerPrefs.SetInt("MUSIC_ON", _on ? 1 : 0);
		updateMusic();
	}

	/// <summary>
	/// Checks isPlaying first, so a repeated call neither restarts the track nor stops a silent
	/// one.
	/// </summary>
	private void updateMusic() {
		if (isMusicOn()) {
			if (!mMusicSource.isPlaying) {
				mMusicSource.Play();
			}
		} else if (mMusicSource.isPlaying) {
			mMusicSource.Stop();
		}
	}
}
