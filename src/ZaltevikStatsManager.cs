using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using zaltevik;

/**
 * This classe managed sending stats on HTTP cals
 */
public class ZaltevikStatsManager : MonoBehaviour {
	// instance
	private static ZaltevikStatsManager so_Instance = null;
	public static ZaltevikStatsManager instance {
		get {
						if (so_Instance == null) {
								so_Instance = FindObjectOfType (typeof(ZaltevikStatsManager)) as ZaltevikStatsManager;
								// If it is still null, create a new instance
								if (so_Instance == null) {
										ZaltevikUtil.showLog ("Could not locate an ZaltevikStatsManager object. Creating one...");
										GameObject _object = GameObject.Find ("UIManager");
										if (_object == null) {
												_object = new GameObject ("ZaltevikStatsManager");
										}
										so_Instance = _object.AddComponent (typeof(ZaltevikStatsManager)) as ZaltevikStatsManager;
								}
						}
						return so_Instance;
				}
	}
		
		/**
 * Method to send the level stats to the server
 */
		public void StartSendLevelData (int _world, int _level, int _nbStar, float _time, int _state)
		{
				// Level stats with a zero or negative time are dropped without being sent or
				// queued.
				if (_time <= 0) {
						return;
				}
				// The device's strings are escaped, so a space, '&' or ';' in one stays in its value.
				string statsUrl = "http://stats-api.example/update/game/level?" +
				"world=" + _world +
				"&level=" + _level +
				"&star=" + _nbStar +
				"&time=" + _time +
				"&state=" + _state +
				"&udid=" + Uri.EscapeDataString (ZaltevikWrapper.getInstance().getDeviceUDID()) +
				"&package=" + Uri.EscapeDataString (ZaltevikWrapper.getInstance().getPackageName()) +
				"&version=" + ZaltevikWrapper.getInstance().getVersionCode() +
				"&date=" + ZaltevikUtil.getTimestamp() +
				"&dateOffset=" + ZaltevikUtil.getTimezoneOffset() +
				"&network=" + ZaltevikWrapper.getInstance().isNetworkReachable();
		
				// The pref key names the PlayerPrefs slot where this URL is queued if the device
				// is offline.
				StartCoroutine (sendStatData (statsUrl, "SEND_LEVEL_STAT"));
		}
		
		/**
 * Method to send the application stats to the server
 */
		public void StartSendApplicationData ()
		{
				String statsUrl = "http://stats-api.example/update/application/launch?" +
				"package=" + Uri.EscapeDataString (ZaltevikWrapper.getInstance().getPackageName()) +
				"&version=" + ZaltevikWrapper.getInstance().getVersionCode() +
				"&udid=" + Uri.EscapeDataString (ZaltevikWrapper.getInstance().getDeviceUDID()) +
				"&date=" + ZaltevikUtil.getTimestamp() +
				"&dateOffset=" + ZaltevikUtil.getTimezoneOffset() +
				"&lang=" + Uri.EscapeDataString (ZaltevikWrapper.getInstance().getLanguage()) +
				"&country=" + Uri.EscapeDataString (ZaltevikWrapper.getInstance().getCountry()) +
				"&model=" + Uri.EscapeDataString (ZaltevikWrapper.getInstance().getDeviceModel()) +
				"&network=" + ZaltevikWrapper.getInstance().isNetworkReachable() +
				"&installedFrom=" + Uri.EscapeDataString (ZaltevikWrapper.getInstance().getInstallerPackageName());
		
				StartCoroutine (sendStatData (statsUrl, "SEND_APPLICATION_STAT"));
		}
		
		/**
 * Method to make a http request to send stats to a specific URL
 * @param _url the url to call
 * @param _prefKey the prefkey to save the data when there is no internet connection
 */
		private IEnumerator sendStatData (string _url, string _prefKey)
		{
				ZaltevikUtil.showLog ("statsUrl:" + _url);
				// Each request waits one second before starting.
				yield return new WaitForSeconds (1);
				WWW www = new WWW (_url);
				// Wait for download to complete
				yield return www;
		
				if (www.error == null) {
						ZaltevikUtil.showLog ("Stat sent !");
				} else {
						ZaltevikUtil.showLog ("Send stat to server failed " + "ERROR: " + www.error, 2);
						// Only DNS or unknown host failures count as offline; other errors are
						// logged and the stat is dropped. The URL is prepended to the queue with a
						// ';' separator, so an entry looks like "url2;url1;".
						if (www.error.Contains("(Could not contact DNS servers)") || www.error.Contains("UnknownHostException")){// no internet connection
								// save stat in PlayerPrefs
								PlayerPrefs.SetString (_prefKey, _url + ";" + PlayerPrefs.GetString (_prefKey));
						}
						yield return null;
				}
		}

		/**
 * Method to send all previous data stored in PlayerPrefs when there was no internet connection
 */
		public void sendAllSavedData ()
		{
				// Level stats are replayed before launch stats; each key is handled independently.
				sendSavedData ("SEND_LEVEL_STAT");
				sendSavedData ("SEND_APPLICATION_STAT");
		}
		
		/// <summary>
		/// Replays each queued URL for a key and removes it from PlayerPrefs as soon as its request
		/// has been started, not when it succeeds. If a replay fails offline again, sendStatData
		/// queues it again.
		/// </summary>
		private void sendSavedData (string _prefKey)
		{
				string savedPrefs = PlayerPrefs.GetString (_prefKey);
				// An empty or ';'-terminated string splits into empty pieces, which the length
				// check skips.
				string[] foundData = savedPrefs.Split (';');
				
				for (int i=0; i<foundData.Length; i++) {
						if (foundData [i].Length > 0) {
								StartCoroutine (sendStatData (foundData [i].Replace (";", string.Empty), _prefKey));
								//remove sended data from PlayerPrefs
								PlayerPrefs.SetString (_prefKey, PlayerPrefs.GetString (_prefKey).Replace (foundData [i] + ";", string.Empty));
						}
				}
		}
}
