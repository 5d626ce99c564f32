// Stand-in for the Unity engine: AndroidJNI, standing in for the device-side Android activity
// (CalnelixUnityPlayerActivity). Calls are printed; getters answer from this machine.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public struct jvalue
	{
		public IntPtr l;
	}

	public static class AndroidJNI
	{
		// handle n is mHandles[n - 1]: a class name, a method { name, signature }, a field "class.name" or a string
		private static readonly List<object> mHandles = new List<object> ();

		private static readonly Dictionary<string, int> mStaticIntFields = new Dictionary<string, int> {
			{ "android/view/Gravity.TOP", 48 },
			{ "android/view/Gravity.BOTTOM", 80 },
			{ "android/view/Gravity.LEFT", 3 },
			{ "android/view/Gravity.RIGHT", 5 },
			{ "android/view/Gravity.CENTER", 17 },
			{ "android/view/Gravity.CENTER_HORIZONTAL", 1 },
			{ "android/view/Gravity.CENTER_VERTICAL", 16 },
			{ "com/prilaro/android/library/thirdparty/admob/Admob.BANNER", 0 },
			{ "com/prilaro/android/library/thirdparty/admob/Admob.IAB_BANNER", 1 },
			{ "com/prilaro/android/library/thirdparty/admob/Admob.IAB_LEADERBOARD", 2 },
			{ "com/prilaro/android/library/thirdparty/admob/Admob.IAB_MRECT", 3 },
		};

		// the activity's answers, by method name
		private static readonly Dictionary<string, Func<object>> mAnswers = new Dictionary<string, Func<object>> {
			{ "getDeviceId", () => Convert.ToHexString (SHA256.HashData (Encoding.UTF8.GetBytes (Environment.MachineName))).Substring (0, 16).ToLowerInvariant () },
			{ "getDeviceModel", () => Environment.MachineName },
			{ "getDeviceDisplayDensity", () => "mdpi" },
			{ "getDeviceDisplayLayoutSize", () => "normal" },
			{ "getLanguage", () => CultureInfo.CurrentCulture.TwoLetterISOLanguageName },
			{ "getCountry", () => RegionInfo.CurrentRegion.TwoLetterISORegionName },
			{ "getAppPackageName", () => Assembly.GetEntryAssembly ()?.GetName ().Name ?? "" },
			{ "getVersionName", () => "1.0" },
			{ "getVersionCode", () => 1 },
			{ "getAndroidVersion", () => Environment.OSVersion.Version.Major },
			{ "getInstallerPName", () => "" },
			{ "getSecurityName", () => "" },
			{ "isNetworkReachable", () => NetworkInterface.GetIsNetworkAvailable () },
			{ "isAccountCreated", () => false },
			{ "isBannerRemoved", () => Host.bannerRemoved },
			{ "getTotalTimeSpentOnApplication", () => (long)(DateTime.Now - Process.GetCurrentProcess ().StartTime).TotalMilliseconds },
		};

		/// <summary>
		/// Each call adds a new 1-based handle that is never freed, so finding one class twice
		/// gives two handles. Unity returns references from the Java VM instead.
		/// </summary>
		private static IntPtr handle (object _value)
		{
			mHandles.Add (_value);
			return new IntPtr (mHandles.Count);
		}

		private static object get (IntPtr _handle)
		{
			return mHandles [_handle.ToInt32 () - 1];
		}

		public static IntPtr FindClass (string _name)
		{
			return handle (_name);
		}

		public static IntPtr GetMethodID (IntPtr _class, string _name, string _signature)
		{
			return handle (new string[] { _name, _signature });
		}

		public static IntPtr GetStaticFieldID (IntPtr _class, string _name, string _signature)
		{
			return handle (get (_class) + "." + _name);
		}

		public static IntPtr GetStaticObjectField (IntPtr _class, IntPtr _field)
		{
			// Both arguments are ignored, and every field read returns a new handle to the name
			// activity. Unity returns the field's object.
			return handle ("activity");
		}

		// the stand-in's handles never expire, so a global reference is the same handle
		public static IntPtr NewGlobalRef (IntPtr _object)
		{
			return _object;
		}

		public static int GetStaticIntField (IntPtr _class, IntPtr _field)
		{
			return mStaticIntFields [(string)get (_field)];
		}

		public static IntPtr NewStringUTF (string _text)
		{
			return handle (_text);
		}

		// prints "[activity] name(args)" with the args read from the signature, returns the answer
		private static object call (IntPtr _method, jvalue[] _args)
		{
			string[] method = (string[])get (_method);
			List<string> args = new List<string> ();
			string signature = method [1];
			for (int i = 1, n = 0; signature [i] != ')'; i++, n++) {
				if (signature [i] == 'L') {
					args.Add ("\"" + get (_args [n].l) + "\"");
					i = signature.IndexOf (';', i);
				} else {
					args.Add (_args [n].l.ToInt32 ().ToString ());
				}
			}
			Host.print ("[activity] " + method [0] + "(" + string.Join (", ", args) + ")");
			// A method missing from mAnswers yields null, which the typed calls turn into null,
			// false or 0.
			return mAnswers.TryGetValue (method [0], out Func<object> answer) ? answer () : null;
		}

		public static void CallVoidMethod (IntPtr _object, IntPtr _method, jvalue[] _args)
		{
			call (_method, _args);
		}

		public static string CallStringMethod (IntPtr _object, IntPtr _method, jvalue[] _args)
		{
			return (string)call (_method, _args);
		}

		public static bool CallBooleanMethod (IntPtr _object, IntPtr _method, jvalue[] _args)
		{
			return call (_method, _args) is bool b && b;
		}

		public static int CallIntMethod (IntPtr _object, IntPtr _method, jvalue[] _args)
		{
			return call (_method, _args) is int i ? i : 0;
		}

		public static long CallLongMethod (IntPtr _object, IntPtr _method, jvalue[] _args)
		{
			return call (_method, _args) is long l ? l : 0;
		}
	}
}
