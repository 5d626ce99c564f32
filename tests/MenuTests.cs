// Menu, world and level pickers, the pause and end popups: the buttons clicked as drawn.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test opens a scene through Play.start, clicks buttons by the texture name they were drawn
/// with, and checks the printed [activity], [sound] and [music] lines and what is drawn afterwards.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// The quotes are part of the strings, because the share calls print their arguments quoted.
	/// </summary>
	const string SHARE_IMAGE = "\"http://store-link.example/sw/icon.png\"";
	const string DESCRIPTION = "\"Discover Sliceween! A challenging iPhone/Android physic game!\"";

	// the menu again, after a change of PlayerPrefs or of the purchase that its Start reads
	static void reloadMenu()
	{
		// LoadLevel only records the name and the scene switches at the end of a frame, so two
		// frames are run before anything is read.
		Application.LoadLevel("Menu");
		Play.frames(2);
	}

	// the program's way into a level: from the menu (which sets the share texts) through startLoadLevel
	static StringWriter level()
	{
		StringWriter _out = Play.start("Menu");
		ZaltevikUIManager.instance.startLoadLevel("World1Level1");
		Play.frames(2);
		return _out;
	}

	static string after(StringWriter _out, int _mark)
	{
		// _mark is a length of the output taken earlier, so this returns only what was printed
		// since then.
		return _out.ToString().Substring(_mark);
	}

	[Fact]
	public void mainMenuAccountAndPlay()
	{
		StringWriter _out = Play.start("Menu");
		Play.clickOn("RessourcesMenuCenter/btn_account");
		Assert.Contains("[activity] startSocialActivity()", _out.ToString());
		Play.clickOn("RessourcesMenuCenter/btn_play");
		Assert.Empty(Play.drawn("RessourcesMenuCenter/btn_play"));
		Assert.NotEmpty(Play.drawn("RessourcesMenuWorld/img_select_world"));
	}

	[Theory]
	[InlineData("RessourcesMenuCenter/btn_social_facebook", "[activity] shareOnFacebook(" + SHARE_IMAGE + ", \"http://store-link.example/swaf\", "
		+ DESCRIPTION + ", \"You should try Sliceween on the Play Store!\")", "ShareFacebookMenu")]
	[InlineData("RessourcesMenuCenter/btn_social_twitter", "[activity] shareOnTwitter(\"You should try Sliceween from @examplestudio on the Play Store! "
		+ "http://store-link.example/swat\")", "ShareTwitterMenu")]
	public void mainMenuShare(string _button, string _call, string _event)
	{
		StringWriter _out = Play.start("Menu");
		Play.clickOn(_button);
		Assert.Contains(_call, _out.ToString());
		// Besides the share call itself, each share button also prints a tracked event named after
		// it.
		Assert.Contains("[activity] trackEvent(\"Sliceween\", \"" + _event + "\", \"Launch\", 0)", _out.ToString());
	}

	// on the menu and on the pause popup
	[Theory]
	[InlineData("Menu", null, "RessourcesMenuCenter/btn_play")]
	[InlineData("World1Level1", "bouton/btn_popup_pause", "bouton/btn_pause_resume")]
	public void soundAndMusicSwitches(string _scene, string _open, string _button)
	{
		StringWriter _out = Play.start(_scene);
		if (_open != null) Play.clickOn(_open);
		Play.clickOn("bouton/btn_music");
		// The music switch plays the back sound and ends the output with "[music] stop"; carriage
		// returns are dropped so the check holds with either line ending.
		Assert.Contains("[sound] bt_back", _out.ToString());
		Assert.EndsWith("[music] stop\n", _out.ToString().Replace("\r", ""));
		Play.clickOn("bouton/btn_sound");
		// The mark is taken after the sound switch, so its own click sound is not counted; with
		// sound off, the next button prints no [sound] line.
		int _mark = _out.ToString().Length;
		Play.clickOn(_button);
		Assert.DoesNotContain("[sound]", after(_out, _mark));
	}

	[Fact]
	public void moreGamesAndNoMoreAds()
	{
		StringWriter _out = Play.start("Menu");
		Play.clickOn("RessourcesMenuCenter/btn_other_games");
		Assert.Contains("[activity] displayZaltevikReferenceList()", _out.ToString());
		Play.clickOn("RessourcesMenuCenter/btn_no_more_ads");
		string _message = "\"You should try Sliceween on the Play Store!\"";
		Assert.Contains("[activity] postShowPopupDisableBanner(" + SHARE_IMAGE + ", \"http://store-link.example/swa\", " + DESCRIPTION
			+ ", " + _message + ", " + _message + ", \"\")", _out.ToString());
		Host.bannerRemoved = true;
		reloadMenu();
		Assert.NotEmpty(Play.drawn("RessourcesMenuCenter/btn_other_games"));
		Assert.Empty(Play.drawn("RessourcesMenuCenter/btn_no_more_ads"));
	}

	[Fact]
	public void worldPicker()
	{
		StringWriter _out = Play.start("Menu");
		// MAX_WORLD 2 opens world 2, so world 2 is drawn with its open texture and world 3 with
		// the locked one.
		PlayerPrefs.SetInt("MAX_WORLD", 2);
		reloadMenu();
		Play.clickOn("RessourcesMenuCenter/btn_play");
		Assert.NotEmpty(Play.drawn("RessourcesMenuWorld/btn_world_2"));
		Assert.Empty(Play.drawn("RessourcesMenuWorld/btn_world_2_locked"));
		Assert.NotEmpty(Play.drawn("RessourcesMenuWorld/btn_world_3_locked"));
		Assert.Empty(Play.drawn("RessourcesMenuWorld/btn_world_3"));
		// a locked world does nothing
		Play.clickOn("RessourcesMenuWorld/btn_world_3_locked");
		Assert.NotEmpty(Play.drawn("RessourcesMenuWorld/img_select_world"));
		Play.clickOn("RessourcesMenuWorld/btn_world_coming_soon");
		Assert.Contains("[activity] searchMarketForApplication(\"com.nelphy.android.christmasslice\")", _out.ToString());
		Play.clickOn("btn_back_small");
		Assert.NotEmpty(Play.drawn("RessourcesMenuCenter/btn_play"));
		Play.clickOn("RessourcesMenuCenter/btn_play");
		Play.clickOn("RessourcesMenuWorld/btn_world_2");
		Assert.Equal(2, ZaltevikGameManager.CURRENT_WORLD);
		// World 2 has no MAX_LEVEL_2 stored, and then exactly one level button is open.
		Assert.Single(Play.drawn("RessourcesMenuLevel/btn_level"));
	}

	[Fact]
	public void levelPicker()
	{
		Play.start("Menu");
		PlayerPrefs.SetInt("MAX_LEVEL_1", 3);
		PlayerPrefs.SetInt("STARS_1_2", 2);
		Play.clickOn("RessourcesMenuCenter/btn_play");
		Play.clickOn("RessourcesMenuWorld/btn_world_1");
		// MAX_LEVEL_1 3 opens levels 1 to 3 and leaves 12 disabled, 15 buttons in all; the open
		// levels carry 3 × 3 = 9 star slots, 2 lit (level 2's) and 7 dark.
		Assert.Equal(3, Play.drawn("RessourcesMenuLevel/btn_level").Count);
		Assert.Equal(12, Play.drawn("RessourcesMenuLevel/btn_level_disabled").Count);
		// level 2's stars: two lit, between its button and level 3's
		float _x2 = x(Play.drawn("RessourcesMenuLevel/btn_level")[1]), _x3 = x(Play.drawn("RessourcesMenuLevel/btn_level")[2]);
		Assert.Equal(2, Play.drawn("img_level_star").Count);
		Assert.All(Play.drawn("img_level_star"), l => Assert.InRange(x(l), _x2, _x3));
		Assert.Equal(7, Play.drawn("img_level_star_disabled").Count);
		Play.clickOn("btn_back_small");
		Assert.NotEmpty(Play.drawn("RessourcesMenuWorld/img_select_world"));
		Play.clickOn("RessourcesMenuWorld/btn_world_1");
		// The second open button starts level 2; the level scene's Main Camera shows it has
		// loaded.
		Play.clickOn("RessourcesMenuLevel/btn_level", 1);
		Assert.NotNull(GameObject.Find("Main Camera"));
		Assert.Equal(2, ZaltevikGameManager.CURRENT_LEVEL);
	}

	static float x(string _drawn)
	{
		// A drawn record reads "texture <name> <x> <y> <width> <height>", so field 2 is the left
		// edge in pixels.
		return float.Parse(_drawn.Split(' ')[2]);
	}

	// pause, resume, then home, replay or skip
	[Theory]
	[InlineData("bouton/btn_pause_home", "RessourcesMenuCenter/btn_play", 1)]
	[InlineData("bouton/btn_pause_replay", "bouton/btn_popup_pause", 1)]
	[InlineData("bouton/btn_pause_skip_level", "bouton/btn_popup_pause", 2)]
	public void pausePopup(string _button, string _drawn, int _level)
	{
		Play.start("World1Level1");
		Camera _camera = Camera.mainCamera;
		CalnelixCutter _cutter = _camera.GetComponent<CalnelixCutter>();
		Play.clickOn("bouton/btn_popup_pause");
		// Pausing disables the cutter behaviour and hides its cutter object; resuming turns the
		// cutter back on.
		Assert.False(_cutter.enabled);
		Assert.False(_cutter.cutterObject.active);
		Assert.NotEmpty(Play.drawn("bouton/btn_pause_resume"));
		Play.clickOn("bouton/btn_pause_resume");
		Assert.True(_cutter.enabled);
		Assert.Empty(Play.drawn("bouton/btn_pause_resume"));
		Play.clickOn("bouton/btn_popup_pause");
		Play.clickOn(_button);
		// The camera of the paused level has been destroyed, so each of the three buttons left
		// that scene.
		Assert.False(_camera);
		Assert.NotEmpty(Play.drawn(_drawn));
		// Whichever button is used, time runs at the normal scale again afterwards.
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(_level, ZaltevikGameManager.CURRENT_LEVEL);
		// skip unlocks the level it goes to
		Assert.Equal(_level, ZaltevikGameManager.getMaxLevel(1));
	}

	// the end of a round: won (the bat in the house) or lost (the bat on the ground), popup shown
	static StringWriter end(bool _win)
	{
		StringWriter _out = level();
		if (_win) Play.touch("BatPrefab", "HousePrefab");
		else Play.touch("Ground", "BatPrefab");
		// 60 frames are two seconds at the fixed 1/30 s step, the same 20 + 40 frames that
		// LevelTests needs to reach the end popup.
		Play.frames(60);
		return _out;
	}

	[Theory]
	[InlineData(true, "bouton/btn_popup_home", 1, "RessourcesMenuCenter/btn_play")]
	[InlineData(true, "bouton/btn_popup_replay", 1, "bouton/btn_popup_pause")]
	[InlineData(true, "bouton/btn_popup_next", 2, "bouton/btn_popup_pause")]
	[InlineData(false, "bouton/btn_popup_home", 1, "RessourcesMenuCenter/btn_play")]
	[InlineData(false, "bouton/btn_popup_replay", 1, "bouton/btn_popup_pause")]
	public void popupButtons(bool _win, string _button, int _level, string _drawn)
	{
		// Only a won round offers next, which moves to level 2; home and replay keep level 1.
		end(_win);
		Camera _camera = Camera.mainCamera;
		Play.clickOn(_button);
		Assert.False(_camera);
		Assert.Equal(_level, ZaltevikGameManager.CURRENT_LEVEL);
		Assert.NotEmpty(Play.drawn(_drawn));
	}

	[Theory]
	[InlineData(true, "bouton/btn_social_facebook", "shareOnFacebook(" + SHARE_IMAGE + ", \"http://store-link.example/swaf\", " + DESCRIPTION
		+ ", \"I just cleared a level playing Sliceween\")")]
	[InlineData(true, "bouton/btn_social_twitter", "shareOnTwitter(\"I just cleared a level playing Sliceween from @examplestudio http://store-link.example/swat\")")]
	[InlineData(false, "bouton/btn_social_facebook", "shareOnFacebook(" + SHARE_IMAGE + ", \"http://store-link.example/swaf\", " + DESCRIPTION
		+ ", \"I just lost a level playing Sliceween\")")]
	[InlineData(false, "bouton/btn_social_twitter", "shareOnTwitter(\"I just lost a level playing Sliceween from @examplestudio http://store-link.example/swat\")")]
	public void popupShare(bool _win, string _button, string _call)
	{
		StringWriter _out = end(_win);
		Play.clickOn(_button);
		// The shared text follows the round's result: "cleared" for a win and "lost" for a loss.
		Assert.Contains("[activity] " + _call, _out.ToString());
	}

	// a release on a world button outside its touchable rect (the middle 90% of its width) does not call back
	[Fact]
	public void releaseOutsideTouchableRect()
	{
		Play.start("Menu");
		Play.clickOn("RessourcesMenuCenter/btn_play");
		string[] _w = Play.drawn("RessourcesMenuWorld/btn_world_1")[0].Split(' ');
		// Fields 2 to 5 are left, top, width and height in pixels; _y is the button's vertical
		// middle as a fraction of the screen height.
		float _left = float.Parse(_w[2]), _width = float.Parse(_w[4]), _y = (float.Parse(_w[3]) + float.Parse(_w[5]) / 2) / Screen.height;
		// 3% in from the left edge lies outside the middle 90%, which begins 5% in; for a button
		// 200 px wide that is 6 px against a 10 px margin, so the picker stays.
		Play.click((_left + _width * .03f) / Screen.width, _y);
		Assert.NotEmpty(Play.drawn("RessourcesMenuWorld/img_select_world"));
		// 7% in is inside the touchable rect, so the release acts and the world picker is no
		// longer drawn.
		Play.click((_left + _width * .07f) / Screen.width, _y);
		Assert.Empty(Play.drawn("RessourcesMenuWorld/img_select_world"));
	}
}
