/*
 * Holds the menu screens attached to its own object and routes Update touches and OnGUI drawing to
 * the one being shown. Start builds each screen that is present and shows the center screen first.
 * startMoveToScreen then switches the shown screen by name.
 */
using UnityEngine;

// The menu scene: builds the three screens on its object and shows, draws and touches one at a time.
public class ZaltevikGUIMenu : MonoBehaviour {
	private static ZaltevikGUIMenu so_Instance = null;
	public static ZaltevikGUIMenu instance {
		get {
			if (so_Instance == null) {
				// Finds an existing menu, or adds one to "UIManager", or to a new object when
				// there is none.
				so_Instance = FindObjectOfType(typeof(ZaltevikGUIMenu)) as ZaltevikGUIMenu;
				if (so_Instance == null) {
					ZaltevikUtil.showLog("Could not locate an ZaltevikGUIMenu object. Creating one...");
					GameObject _object = GameObject.Find("UIManager");
					if (_object == null) {
						_object = new GameObject("ZaltevikGUIMenu");
					}
					so_Instance = _object.AddComponent(typeof(ZaltevikGUIMenu)) as ZaltevikGUIMenu;
				}
			}
			return so_Instance;
		}
	}

	private ZaltevikMenuScreen mCenter, mWorld, mLevel, mShown;

	void Start()
	{
		mCenter = GetComponent<ZaltevikMenuCenter>();
		mWorld = GetComponent<ZaltevikMenuWorld>();
		mLevel = GetComponent<ZaltevikMenuLevel>();
		foreach (ZaltevikMenuScreen _screen in new ZaltevikMenuScreen[] { mCenter, mWorld, mLevel }) {
			// A screen component missing from the object is skipped.
			if (_screen != null) _screen.buildScreen();
		}
		mShown = mCenter;
	}

	public void startMoveToScreen(string _from, string _to)
	{
		// A name that matches none of the three leaves the shown screen as it was.
		if (_to == ZaltevikMenuCenter.screenName) mShown = mCenter;
		else if (_to == ZaltevikMenuWorld.screenName) mShown = mWorld;
		else if (_to == ZaltevikMenuLevel.screenName) mShown = mLevel;
	}

	void Update()
	{
		if (mShown != null) mShown.touchScreen();
	}

	void OnGUI()
	{
		if (mShown != null) mShown.drawAll();
	}
}
