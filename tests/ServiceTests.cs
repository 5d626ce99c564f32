// Stats over HTTP, the texture cache, the interpolators and the Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using zaltevik;

/// <summary>
/// Each test drives the game through Play and Host, so its checks depend on static state: the stats
/// queues in PlayerPrefs, the texture cache and the wrapper flag.
/// </summary>
public class ServiceTests
{
	/// <summary>
	/// The start of every launch stat URL, both as the proxy sees it after "GET " and as it is
	/// queued in SEND_APPLICATION_STAT.
	/// </summary>
	const string LAUNCH = "http://stats-api.example/update/application/launch?package=";
	/// <summary>
	/// The URL that StartSendLevelData(1, 2, 3, 4, 1) builds, so its arguments map in order to
	/// world, level, star, time and state.
	/// </summary>
	const string LEVEL = "http://stats-api.example/update/game/level?world=1&level=2&star=3&time=4&state=1&";

	// the next launch of the app on this device: PlayerPrefs kept, the menu started again
	static void relaunch()
	{
		// Unlike Play.start, this skips Host.Reset, so the queued stats stay in PlayerPrefs while
		// the Menu load counts as a new launch.
		typeof(ZaltevikUIManager).GetField("so_Launched", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Application.LoadLevel("Menu");
		Play.frames(2);
	}

	// a stat waits 1 s (30 frames) before its request
	static void waitStats()
	{
		// One frame more than the 30-frame delay, so the stat's request has gone out when this
		// returns.
		Play.frames(31);
	}

	// the interpolator driven once a frame until it finishes, with _read's value after each step
	static List<T> run<T>(Interpolator _interpo, Func<Interpolator, T> _read)
	{
		List<T> _values = new List<T>();
		// Values are read before each frame, so the list has one entry per frame until isFinished,
		// and its count is the run length in frames.
		while (!_interpo.isFinished()) {
			_values.Add(_read(_interpo));
			Host.RunFrame();
		}
		return _values;
	}

	[Fact]
	public void launchStatsSentOrQueuedAndResent()
	{
		Play.start("Menu");
		List<string> _requests = Play.proxy(200);
		waitStats();
		Assert.StartsWith("GET " + LAUNCH, Assert.Single(_requests));

		// Play.start swaps in a plain WebProxy, so this launch stat no longer reaches the test
		// proxy and is stored with a trailing ";".
		Play.start("Menu");
		waitStats();
		string _queued = PlayerPrefs.GetString("SEND_APPLICATION_STAT");
		Assert.StartsWith(LAUNCH, _queued);
		Assert.EndsWith(";", _queued);

		_requests = Play.proxy(200);
		relaunch();
		// The queued entry is taken out at launch, before its replay is sent.
		Assert.Equal("", PlayerPrefs.GetString("SEND_APPLICATION_STAT"));
		waitStats();
		// The replayed entry plus this launch's own new stat.
		Assert.Equal(2, _requests.Count);
		Assert.Contains("GET " + _queued.TrimEnd(';') + " HTTP/1.1", _requests);
	}

	// the stats queue: time <= 0 dropped, DNS failure prepended, a replay takes its entry out, other errors dropped
	[Fact]
	public void statsQueueRules()
	{
		Host.Reset();
		StringWriter _out = new StringWriter();
		Console.SetOut(_out);
		ZaltevikStatsManager _stats = ZaltevikStatsManager.instance;
		PlayerPrefs.SetString("SEND_LEVEL_STAT", "http://stats-api.example/old;");
		// Time 0 is dropped with no request at all; the time-4 call below makes the only GET.
		_stats.StartSendLevelData(1, 2, 3, 0, 1);
		_stats.StartSendLevelData(1, 2, 3, 4, 1);
		waitStats();
		Assert.Single(_out.ToString().Split("[http] GET ", StringSplitOptions.None), _l => _l.StartsWith("http"));
		string _queue = PlayerPrefs.GetString("SEND_LEVEL_STAT");
		Assert.StartsWith(LEVEL, _queue);
		// The failed entry is put before the older entry, not after it.
		Assert.EndsWith(";http://stats-api.example/old;", _queue);

		// A 500 drops each replayed entry rather than queueing it again, so the queue stays empty
		// after the requests.
		List<string> _requests = Play.proxy(500);
		_stats.sendAllSavedData();
		Assert.Equal("", PlayerPrefs.GetString("SEND_LEVEL_STAT"));
		waitStats();
		Assert.Equal(2, _requests.Count);
		Assert.Contains("GET http://stats-api.example/old HTTP/1.1", _requests);
		Assert.Equal("", PlayerPrefs.GetString("SEND_LEVEL_STAT"));
	}

	[Fact]
	public void textureLoadedOnceWithIconFallback()
	{
		ZaltevikTextureManager.DeleteDictionnaryEntries();
		Texture2D _star = ZaltevikTextureManager.GetTexture("img_level_star");
		Assert.Equal("img_level_star", _star.name);
		Assert.Same(_star, ZaltevikTextureManager.GetTexture("img_level_star"));
		// A missing name with the default argument falls back to icon_prilaro.
		Assert.Equal("icon_prilaro", ZaltevikTextureManager.GetTexture("no_such_texture").name);
	}

	// the texture cache: the first request decides a missing texture, "" gives the icon, null gives null
	[Fact]
	public void textureCacheRules()
	{
		ZaltevikTextureManager.DeleteDictionnaryEntries();
		// The first request with false caches null for this name, so the default call below also
		// gets null.
		Assert.Null(ZaltevikTextureManager.GetTexture("no_such_texture", false));
		Assert.Null(ZaltevikTextureManager.GetTexture("no_such_texture"));
		Assert.Equal("icon_prilaro", ZaltevikTextureManager.GetTexture("").name);
		Assert.Null(ZaltevikTextureManager.GetTexture(null));
	}

	// 0.25 s is 8 frames of 4/30
	[Fact]
	public void interpolatorsEaseOverTheirDuration()
	{
		Host.Reset();
		// From 2 to 10 is a range of 8; index 3 is at step 4 × 4/30 = 16/30.
		List<float> _linear = run(new LinearInterpolator(.25f, 2f, 10f), _i => _i.getValueAsFloat());
		Assert.Equal(8, _linear.Count);
		Assert.Equal(2 + 8 * 4 / 30f, _linear[0], 4);
		Assert.Equal(2 + 8 * 16 / 30f, _linear[3], 4);

		List<Vector2> _pow = run(new PowInterpolator(.25f, Vector2.zero, new Vector2(9, 18), 2, null), _i => _i.getValueAsVector2());
		Assert.Equal(8, _pow.Count);
		// Exponent 2 squares the step: y = 18 × (16/30)².
		Assert.Equal(18 * (16 / 30f) * (16 / 30f), _pow[3].y, 4);
		Assert.Equal(new Vector2(9, 18), _pow[7]);

		Vector3 _end = new Vector3(10, 0, -10);
		List<Vector3> _elastic = run(new ElasticInterpolator(1, Vector3.zero, _end, 5, 20, null), _i => _i.getValueAsVector3());
		// Elastic overshoots past the end on x and z before it settles.
		Assert.Contains(_elastic, _v => _v.x > 10.5f && _v.z < -10.5f);
		Assert.Equal(_end, _elastic[_elastic.Count - 1]);
	}

	// the end clamp of linear and the settle of elastic (attenuation exp(-5 step) under .005 from step 32/30)
	[Fact]
	public void interpolatorEndRules()
	{
		Host.Reset();
		bool _called = false;
		LinearInterpolator _linear = new LinearInterpolator(.25f, 2f, 10f, () => _called = true);
		List<float> _values = run(_linear, _i => _i.getValueAsFloat());
		// Eight steps of 4/30 reach 32/30, so the last value is clamped to exactly 10 and the step
		// to 1.
		Assert.Equal(10f, _values[7]);
		Assert.Equal(1f, _linear.getStep());
		Assert.True(_called);

		// A duration of 1 gives steps of 1/30, so the first value at 10 is index 31.
		List<float> _elastic = run(new ElasticInterpolator(1, 0f, 10f, 5, 20, null), _i => _i.getValueAsFloat());
		Assert.Equal(32, _elastic.Count);
		Assert.NotEqual(10f, _elastic[30]);
		Assert.Equal(10f, _elastic[31]);
	}

	[Fact]
	public void wrapperCallsReachTheActivity()
	{
		StringWriter _out = Play.start("Menu");
		ZaltevikWrapper _wrapper = ZaltevikWrapper.getInstance();
		_wrapper.trackEvent("a", "b", "c", 7);
		_wrapper.createBanner(ZaltevikWrapper.ANDROID_AD_TOP);
		_wrapper.createBanner(ZaltevikWrapper.ANDROID_IAB_MRECT, ZaltevikWrapper.ANDROID_AD_BOTTOM, 1, 2, 3, 4);
		Assert.Contains("[activity] trackEvent(\"a\", \"b\", \"c\", 7)", _out.ToString());
		Assert.Contains("[activity] postCreateBanner(0, 48)", _out.ToString());
		Assert.Contains("[activity] postCreateBanner(3, 80, 1, 2, 3, 4)", _out.ToString());
		Assert.Equal("1", _wrapper.getVersionCode());
	}

	// compileWithoutWrapper: placeholders, no activity
	[Fact]
	public void wrapperPlaceholdersWithoutWrapper()
	{
		StringWriter _out = Play.start("Menu");
		ZaltevikWrapper _wrapper = ZaltevikWrapper.getInstance();
		// Only output written after this mark is checked, so the activity lines from the start are
		// ignored.
		int _mark = _out.ToString().Length;
		ZaltevikWrapper.compileWithoutWrapper = true;
		try {
			Assert.Equal("DebugAppDeviceModel", _wrapper.getDeviceModel());
			Assert.True(_wrapper.isAccountCreated());
			_wrapper.trackEvent("a", "b", "c", 7);
			Assert.DoesNotContain("[activity]", _out.ToString().Substring(_mark));
		} finally {
			// The flag is static, so it is reset here even when an assertion fails, which keeps
			// later tests using the activity.
			ZaltevikWrapper.compileWithoutWrapper = false;
		}
	}
}
