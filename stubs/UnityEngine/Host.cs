// Stand-in for the Unity engine: the host's side (not the engine's API): frames, screen, mouse, scenes, drawing.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public static class Host
	{
		internal static int mFrame;
		private static List<KeyValuePair<Regex, Action>> so_Scenes = new List<KeyValuePair<Regex, Action>>();

		// What GUI drew in the last frame: "texture <name> <x> <y> <w> <h>" / "label <text> <x> <y> <w> <h>"
		public static List<string> drawn = new List<string>();
		// The no-more-ads purchase
		public static bool bannerRemoved;

		public static void SetScreen(int _width, int _height)
		{
			Screen.width = _width;
			Screen.height = _height;
		}

		// PlayerPrefs are read from _file now and written to it whenever a value is set
		public static void KeepPrefs(string _file)
		{
			PlayerPrefs.mFile = _file;
			PlayerPrefs.load();
		}

		// Pixels, y up; read by Input at the next RunFrame
		public static void SetMouse(float _x, float _y, bool _pressed)
		{
			Input.mNextPosition = new Vector3(_x, _y, 0);
			Input.mNextPressed = _pressed;
		}

		public static void RunFrame()
		{
			mFrame++;
			Input.mWasPressed = Input.mPressed;
			Input.mPressed = Input.mNextPressed;
			Input.mousePosition = Input.mNextPosition;
			Time.mTime += Time.timeScale / 30.0;
			foreach (MonoBehaviour b in MonoBehaviour.all()) {
				if (!b.mStarted && b.runs()) {
					b.mStarted = true;
					b.call("Start");
				}
			}
			foreach (MonoBehaviour b in MonoBehaviour.all()) {
				if (b.mStarted && b.runs()) b.call("Update");
			}
			Coroutine.resumeAll();
			drawn.Clear();
			foreach (MonoBehaviour b in MonoBehaviour.all()) {
				if (b.mStarted && b.runs()) b.call("OnGUI");
			}
			Object.destroyDue();
			if (Application.mLevel != null) loadLevel();
		}

		// Every object goes, then the first builder whose pattern matches the whole name fills the scene
		private static void loadLevel()
		{
			string name = Application.mLevel;
			Application.mLevel = null;
			Action build = so_Scenes.Find(s => s.Key.IsMatch(name)).Value;
			if (build == null) {
				print("Level '" + name + "' couldn't be loaded");
				return;
			}
			clear();
			build();
		}

		public static void RegisterScene(string _namePattern, Action _build)
		{
			so_Scenes.Add(new KeyValuePair<Regex, Action>(new Regex("^(?:" + _namePattern + ")$"), _build));
		}

		public static List<GameObject> objects() { return new List<GameObject>(GameObject.mAll); }

		private static void clear()
		{
			foreach (GameObject g in objects()) g.destroy();
			Object.mPending.Clear();
			Coroutine.mAll.Clear();
		}

		public static void Reset()
		{
			clear();
			PlayerPrefs.mPrefs.Clear();
			Time.mTime = 0;
			Time.timeScale = 1;
			Input.mPressed = Input.mWasPressed = Input.mNextPressed = false;
			Input.mousePosition = Input.mNextPosition = Vector3.zero;
			drawn.Clear();
			Application.mLevel = null;
		}

		public static void print(string _line) { Console.Out.WriteLine(_line); }
	}
}
