using UnityEngine;
using System;

// Game-flow helper of the framework: logs, share image, time of the stats.
public static class ZaltevikUtil {
	public static bool displayLogs = false;
	private const string FACEBOOK_URL_IMAGE = "http://store-link.example/sw/icon.png";

	public static void showLog(string _msg) {
		showLog(_msg, 0);
	}

	// _level: 0 info, 1 warning, 2 error
	public static void showLog(string _msg, int _level) {
		if (!displayLogs) {
			return;
		}
		Debug.Log((_level == 2 ? "ERROR: " : _level == 1 ? "WARNING: " : "") + _msg);
	}

	public static string GetFacebookURLImage() {
		return FACEBOOK_URL_IMAGE;
	}

	// unix time in seconds
	public static long getTimestamp() {
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	// minutes from UTC
	public static int getTimezoneOffset() {
		return (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes;
	}
}
