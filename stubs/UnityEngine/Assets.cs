// Stand-in for the Unity engine: Resources, textures, materials, renderers, audio and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		// <path>.png as a Texture2D, <path>.wav as an AudioClip, beside the game's assembly; null when absent
		public static Object Load(string _path, Type _type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", _path);
			if (_type == typeof(AudioClip)) {
				return File.Exists(file + ".wav") ? new AudioClip { name = _path } : null;
			}
			if (!_type.IsAssignableFrom(typeof(Texture2D)) || !File.Exists(file + ".png")) return null;
			// width and height: big-endian in the IHDR chunk
			byte[] png = File.ReadAllBytes(file + ".png");
			Texture2D t = new Texture2D(png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19], png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
			t.name = _path;
			return t;
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int _width, int _height)
		{
			width = _width;
			height = _height;
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string _name) { return new Shader { name = _name }; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Shader shader;

		public Material(Shader _shader) { shader = _shader; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;

		// The same Material object as material
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class MeshRenderer : Renderer {}

	public class ParticleRenderer : Renderer {}

	public class ParticleAnimator : Component
	{
		public bool autodestruct;
	}

	public sealed class LensFlare : Behaviour
	{
		public Color color;
		public float brightness;
	}

	public sealed class AudioClip : Object {}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (clip == null) return;
			isPlaying = true;
			Host.print("[music] play " + clip.name);
		}

		public void Stop()
		{
			isPlaying = false;
			Host.print("[music] stop");
		}

		public void PlayOneShot(AudioClip _clip)
		{
			if (_clip != null) Host.print("[sound] " + _clip.name);
		}
	}

	// In memory; Host.Reset clears it
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> mPrefs = new Dictionary<string, object>();
		// The file the prefs are kept in between runs (set by the host); null: in memory only
		internal static string mFile;

		public static bool HasKey(string _key) { return mPrefs.ContainsKey(_key); }
		public static int GetInt(string _key, int _default = 0) { return mPrefs.TryGetValue(_key, out object v) && v is int i ? i : _default; }
		public static string GetString(string _key, string _default = "") { return mPrefs.TryGetValue(_key, out object v) && v is string s ? s : _default; }
		public static void SetInt(string _key, int _value) { mPrefs[_key] = _value; save(); }
		public static void SetString(string _key, string _value) { mPrefs[_key] = _value; save(); }

		// One line a pref: "int" or "string", the key and the value, tab-separated
		internal static void load()
		{
			if (!File.Exists(mFile)) return;
			foreach (string line in File.ReadAllLines(mFile)) {
				string[] f = line.Split('\t', 3);
				mPrefs[f[1]] = f[0] == "int" ? int.Parse(f[2]) : f[2];
			}
		}

		private static void save()
		{
			if (mFile == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in mPrefs) lines.Add((p.Value is int ? "int" : "string") + "\t" + p.Key + "\t" + p.Value);
			File.WriteAllLines(mFile, lines);
		}
	}
}
