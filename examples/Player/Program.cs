// The start: does the engine's host part. It builds the menu scene and a level scene in code, as the
// engine would load them, then feeds input and contacts read from standard input.
using System;
using System.Globalization;
using UnityEngine;

// The scenes the engine would load, built in code (the tests reuse them).
public static class Scenes
{
	public static void register()
	{
		Host.RegisterScene(ZaltevikUIManager.MENU_SCENE, buildMenu);
		Host.RegisterScene("World\\d+Level\\d+", buildLevel);
	}

	public static void buildMenu()
	{
		GameObject _ui = new GameObject("UIManager");
		_ui.AddComponent<ZaltevikUIManager>();
		_ui.AddComponent<ZaltevikGUIMenu>();
		_ui.AddComponent<MenuGameCenter>();
		_ui.AddComponent<MenuWorld>();
		_ui.AddComponent<MenuLevel>();
	}

	// One small level, the same for every name. The camera sees x -16..16, y -10..10 at 16:10;
	// nothing overlaps on screen, and the warm-up swipe crosses only InitBox.
	public static void buildLevel()
	{
		// the camera first: the scripts find Camera.mainCamera in Awake / Start
		GameObject _cam = new GameObject("Main Camera");
		_cam.tag = "MainCamera";
		_cam.transform.position = new Vector3(0, 0, -30);
		_cam.transform.rotation = Quaternion.identity;
		Camera _camera = _cam.AddComponent<Camera>();
		_camera.orthographic = true;
		_camera.orthographicSize = 10;
		_cam.AddComponent<CameraPlatformSpecific>();
		// CalnelixCutter's Awake reads the camera's fields
		CalnelixCutter _cutter = _cam.AddComponent<CalnelixCutter>();
		GameObject _bar = cube("Cutter", 0, -6, 1, 0.1f);
		_bar.transform.localScale = new Vector3(1, 0.1f, 0.1f);
		UnityEngine.Object.DestroyImmediate(_bar.collider);
		_bar.active = false;
		_cutter.cutterObject = _bar;

		GameObject _manager = new GameObject("GameManager");
		_manager.AddComponent<GameManager>();
		_manager.AddComponent<GameGUIManager>();

		GameObject _background = cube("Background", -13, 8, 5, 2);
		_background.transform.position += new Vector3(0, 0, 2);
		_background.AddComponent<BackgroundPlatformSpecific>();
		GameObject _foreground = cube("Foreground", -13.5f, -9, 4, 1);
		_foreground.transform.position += new Vector3(0, 0, -2);
		_foreground.AddComponent<ForegroundPlatformSpecific>();

		GameObject _bat = cube("BatPrefab", -8, 8, 1, 1);
		_bat.AddComponent<Rigidbody>();
		_bat.AddComponent<BatScript>();
		child("BatParticles", _bat).AddComponent<ParticleRenderer>().enabled = false;
		cube("HousePrefab", 13, -8, 2, 2);
		cube("Ground", 0, -9, 18, 1).AddComponent<GroundScript>();

		board("Board", -12, 2, 5, 0.5f, true);
		board("CutableBox", 11, 2, 2, 2, false);

		GameObject _star = cube("Star", -5, 8, 1, 1);
		_star.renderer.material.color = Color.red;
		_star.AddComponent<LensFlare>();
		_star.AddComponent<StarScript>();
		GameObject _flare = cube("Flare", -2, 8, 1, 1);
		_flare.renderer.material.color = Color.yellow;
		_flare.AddComponent<LensFlare>();
		_flare.AddComponent<FlareGameScript>();

		GameObject _door = cube("Door", 5, 8, 1, 2);
		GameObject _particles = child("DoorParticles", _door);
		_particles.AddComponent<ParticleRenderer>();
		_particles.AddComponent<ParticleAnimator>();
		cube("Key", 1.5f, 8, 1, 1).AddComponent<KeyScript>().Door = _door;

		GameObject _hole = cube("Hole", 13, 8, 1, 1);
		cube("Teleporter", 9, 8, 1.5f, 1.5f).AddComponent<TeleporterScript>().mDestinationMagicHole = _hole;

		// moves toward -x first, turns at Max (left) and at Min (right)
		TranslationBehavior _platform = cube("Platform", -9, -5, 3, 0.5f).AddComponent<TranslationBehavior>();
		_platform.MaxTranslation = cube("Max", -14, -5, 0.5f, 0.5f);
		_platform.MinTranslation = cube("Min", -4, -5, 0.5f, 0.5f);

		// the warm-up cut runs from (2.6, 3.1) to (-2.3, -2.7) and crosses InitBox
		GameObject _init = new GameObject("CutterInit");
		_init.transform.position = new Vector3(6, -4, -20);
		_init.AddComponent<InitCalnelixCutter>();
		cube("InitBox", 0.15f, 0.2f, 1, 1).layer = 8;
	}

	// a unit cube at z -20, scaled in x and y
	static GameObject cube(string _name, float _x, float _y, float _width, float _height)
	{
		GameObject _go = GameObject.CreatePrimitive(PrimitiveType.Cube);
		_go.name = _name;
		_go.transform.position = new Vector3(_x, _y, -20);
		_go.transform.localScale = new Vector3(_width, _height, 1);
		return _go;
	}

	static GameObject child(string _name, GameObject _parent)
	{
		GameObject _go = new GameObject(_name);
		_go.transform.position = _parent.transform.position;
		_go.transform.parent = _parent.transform;
		return _go;
	}

	// a board held in place (kinematic, no gravity) until it is tapped
	static void board(string _name, float _x, float _y, float _width, float _height, bool _useGravity)
	{
		GameObject _go = cube(_name, _x, _y, _width, _height);
		MeshCollider _mesh = _go.AddComponent<MeshCollider>();
		_mesh.sharedMesh = _go.GetComponent<MeshFilter>().mesh;
		_mesh.enabled = false;
		Rigidbody _body = _go.AddComponent<Rigidbody>();
		_body.isKinematic = true;
		_body.useGravity = false;
		_go.AddComponent<GravityUseScript>().ToUseGravity = _useGravity;
	}
}

public static class Program
{
	private static int mWidth = 1280;
	private static int mHeight = 800;

	public static void Main(string[] _args)
	{
		if (_args.Length >= 2) {
			mWidth = int.Parse(_args[0]);
			mHeight = int.Parse(_args[1]);
		}
		Host.SetScreen(mWidth, mHeight);
		Scenes.register();
		Host.KeepPrefs("PlayerPrefs.txt");
		Application.LoadLevel(ZaltevikUIManager.MENU_SCENE);
		// the menu is built at the end of the first frame and draws in the second
		Host.RunFrame();
		Host.RunFrame();

		string _line;
		while ((_line = Console.ReadLine()) != null) {
			string[] _words = _line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (_words.Length == 0) {
				continue;
			}
			try {
				run(_words);
			}
			catch (FormatException) {
				usage();
			}
			catch (IndexOutOfRangeException) {
				usage();
			}
		}
	}

	static void run(string[] _words)
	{
		switch (_words[0]) {
		case "click":
			mouse(num(_words[1]), num(_words[2]), true);
			mouse(num(_words[1]), num(_words[2]), false);
			break;
		case "swipe":
			float _x1 = num(_words[1]), _y1 = num(_words[2]), _x2 = num(_words[3]), _y2 = num(_words[4]);
			// pressed at the start, dragged over a few frames, released at the end
			for (int i = 0; i < 5; i++) {
				mouse(_x1 + (_x2 - _x1) * i / 5f, _y1 + (_y2 - _y1) * i / 5f, true);
			}
			mouse(_x2, _y2, false);
			break;
		case "touch":
			GameObject _a = GameObject.Find(_words[1]);
			GameObject _b = GameObject.Find(_words[2]);
			if (_a == null || _b == null) {
				Console.WriteLine("no object " + (_a == null ? _words[1] : _words[2]));
				return;
			}
			_a.SendMessage("OnTriggerEnter", _b.collider);
			Host.RunFrame();
			break;
		case "wait":
			for (int i = int.Parse(_words[1]); i > 0; i--) {
				Host.RunFrame();
			}
			break;
		case "screen":
			foreach (string _drawn in Host.drawn) {
				Console.WriteLine(_drawn);
			}
			break;
		case "objects":
			foreach (GameObject _go in Host.objects()) {
				string _text = _go.name + " layer " + _go.layer + " active " + _go.active
					+ " position " + vec(_go.transform.position) + " scale " + vec(_go.transform.localScale);
				MeshFilter _filter = _go.GetComponent<MeshFilter>();
				if (_filter != null && _filter.mesh != null) {
					_text += " mesh " + _filter.mesh.vertices.Length + " vertices " + _filter.mesh.triangles.Length / 3 + " triangles";
				}
				Console.WriteLine(_text);
			}
			break;
		default:
			usage();
			break;
		}
	}

	// screen fractions, y down -> pixels, y up; then one frame
	static void mouse(float _x, float _y, bool _pressed)
	{
		Host.SetMouse(_x * mWidth, (1 - _y) * mHeight, _pressed);
		Host.RunFrame();
	}

	static float num(string _text)
	{
		return float.Parse(_text, CultureInfo.InvariantCulture);
	}

	static string vec(Vector3 _v)
	{
		return string.Format(CultureInfo.InvariantCulture, "({0:0.##} {1:0.##} {2:0.##})", _v.x, _v.y, _v.z);
	}

	static void usage()
	{
		Console.WriteLine("usage: click X Y | swipe X1 Y1 X2 Y2 | touch A B | wait N | screen | objects");
	}
}
