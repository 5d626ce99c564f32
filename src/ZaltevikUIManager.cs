/*
 * Gives one shared instance, found in the scene or else added to a UIManager object or to a new
 * object on first use. It also reports the screen ratio and loads levels. Start does the
 * first-launch setup once per process.
 */
using UnityEngine;

// Screen ratio, scene loading and the app launch (once per run).
public class ZaltevikUIManager : MonoBehaviour {
	private static ZaltevikUIManager so_Instance = null;
	public static ZaltevikUIManager instance {
		get {
			if (so_Instance == null) {
				so_Instance = FindObjectOfType(typeof(ZaltevikUIManager)) as ZaltevikUIManager;
				if (so_Instance == null) {
					ZaltevikUtil.showLog("Could not locate an ZaltevikUIManager object. Creating one...");
					GameObject _object = GameObject.Find("UIManager");
					if (_object == null) {
						_object = new GameObject("ZaltevikUIManager");
					}
					so_Instance = _object.AddComponent(typeof(ZaltevikUIManager)) as ZaltevikUIManager;
				}
			}
			return so_Instance;
		}
	}

	public const string MENU_SCENE = "Menu";
	private static bool so_Launched = false;

	public float realScreenRatio {
		get { return (float)Screen.width / Screen.height; }
	}

	protected void Start() {
		// so_Launched is static, so a later instance, for example after a scene reload, skips the
		// MAX_WORLD check and the stats calls.
		if (so_Launched) {
			return;
		}
		so_Launched = true;
		// world 1 is open from the first start
		if (PlayerPrefs.GetInt("MAX_WORLD", 0) < 1) {
			PlayerPrefs.SetInt("MAX_WORLD", 1);
		}
		ZaltevikStatsManager.instance.StartSendApplicationData();
		ZaltevikStatsManager.instance.sendAllSavedData();
	}

	public void startLoadLevel(string _name) {
		Application.LoadLevel(_name);
	}
}
