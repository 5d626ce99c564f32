// Stand-in for the Unity engine: time, screen, input, logs, level loading, GUI recording, cameras and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class Time
	{
		internal static double mTime;
		public static float timeScale = 1;

		// A fixed step of 1/30 s, scaled
		public static float deltaTime { get { return timeScale / 30f; } }
		public static float time { get { return (float)mTime; } }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 800;
	}

	public static class Input
	{
		internal static bool mPressed, mWasPressed, mNextPressed;
		internal static Vector3 mNextPosition;

		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// Only button 0 can ever report pressed; Unity also reports the right and middle buttons
		/// (1 and 2).
		/// </summary>
		public static bool GetMouseButton(int _button) { return _button == 0 && mPressed; }
		public static bool GetMouseButtonDown(int _button) { return _button == 0 && mPressed && !mWasPressed; }
		public static bool GetMouseButtonUp(int _button) { return _button == 0 && !mPressed && mWasPressed; }
	}

	public static class Debug
	{
		public static void Log(object _message) { Host.print(_message == null ? "Null" : _message.ToString()); }
		/// <summary>
		/// Draws nothing; Unity draws the ray as a line in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 _start, Vector3 _direction) {}
	}

	public static class Application
	{
		internal static string mLevel;

		// Done at the end of the frame
		public static void LoadLevel(string _name) { mLevel = _name; }
	}

	// Records what is drawn, in pixels (y down), into Host.drawn
	public static class GUI
	{
		public static Color color = Color.white;

		public static void DrawTexture(Rect _rect, Texture _texture)
		{
			if (_texture) Host.drawn.Add("texture " + _texture.name + " " + pixels(_rect));
		}

		public static void Label(Rect _rect, string _text) { Host.drawn.Add("label " + _text + " " + pixels(_rect)); }

		private static string pixels(Rect _r)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", Math.Round(_r.x), Math.Round(_r.y), Math.Round(_r.width), Math.Round(_r.height));
		}
	}

	public sealed class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// The camera on an active object tagged "MainCamera"
		public static Camera main {
			get {
				// The camera's enabled flag is not checked, while Unity's Camera.main only returns
				// an enabled camera.
				GameObject g = GameObject.mAll.Find(o => o.active && o.tag == "MainCamera" && o.camera);
				return g == null ? null : g.camera;
			}
		}
		public static Camera mainCamera { get { return main; } }

		public Ray ScreenPointToRay(Vector3 _pixels)
		{
			Transform t = transform;
			float x = 2 * _pixels.x / Screen.width - 1, y = 2 * _pixels.y / Screen.height - 1;
			if (orthographic) {
				return new Ray(t.position + t.right * (x * orthographicSize * aspect) + t.up * (y * orthographicSize), t.forward);
			}
			float h = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Ray(t.position, t.forward + t.right * (x * h * aspect) + t.up * (y * h));
		}
	}

	public sealed class WaitForSeconds
	{
		internal float mSeconds;

		public WaitForSeconds(float _seconds) { mSeconds = _seconds; }
	}

	// Resumes the next frame after yield null or 0 (or anything else), when Time.time reaches a
	// WaitForSeconds, or when a yielded Coroutine has ended
	public sealed class Coroutine
	{
		internal static List<Coroutine> mAll = new List<Coroutine>();
		internal MonoBehaviour mOwner;
		private IEnumerator mRoutine;
		private int mFrame;
		private float mTime;
		private Coroutine mWait;
		internal bool mDone;

		internal Coroutine(MonoBehaviour _owner, IEnumerator _routine)
		{
			mOwner = _owner;
			mRoutine = _routine;
		}

		internal bool ready() { return Host.mFrame >= mFrame && Time.time >= mTime && (mWait == null || mWait.mDone); }

		internal void step()
		{
			if (!mRoutine.MoveNext()) {
				mDone = true;
				return;
			}
			object y = mRoutine.Current;
			mFrame = Host.mFrame + 1;
			mTime = y is WaitForSeconds w ? Time.time + w.mSeconds : 0;
			mWait = y as Coroutine;
		}

		// One pass; coroutines of destroyed behaviours stop
		internal static void resumeAll()
		{
			for (int i = 0; i < mAll.Count; i++) {
				Coroutine c = mAll[i];
				if (!c.mDone && c.mOwner && c.ready()) c.step();
			}
			mAll.RemoveAll(c => c.mDone || !c.mOwner);
		}
	}
}
