// The level's play through the Player's level scene; the cutter's and the round end's rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using MODE = ZaltevikGameManager.GAME_MODE;

/// <summary>
/// Every test starts World1Level1 through Play.start and drives it with clicks, swipes, touches
/// between named objects and runs of frames, then checks scene objects, the printed lines and what
/// GUI recorded.
/// </summary>
public class LevelTests
{
	// screen fractions of a world point: at 1280x800 the camera sees x -16..16, y -10..10
	static float sx(float _x) { return (_x + 16) / 32; }
	static float sy(float _y) { return (10 - _y) / 20; }

	static GameObject find(string _name) { return GameObject.Find(_name); }
	static Mesh mesh(GameObject _go) { return _go.GetComponent<MeshFilter>().mesh; }
	/// <summary>
	/// Compares whole output lines, so "[sound] star" is not heard when only "[sound] star2" was
	/// printed.
	/// </summary>
	static bool heard(StringWriter _out, string _line) { return _out.ToString().Split(Environment.NewLine).Contains(_line); }
	/// <summary>
	/// The statistics requests, read from the "[http] GET url -&gt; result" lines that WWW prints.
	/// </summary>
	static string[] stats(StringWriter _out) { return _out.ToString().Split(Environment.NewLine).Where(l => l.Contains("/update/game/level?")).ToArray(); }

	// lowest and highest signed distance of the piece's world vertices to the plane (_point, _normal)
	static float[] side(GameObject _go, Vector3 _point, Vector3 _normal)
	{
		Transform _t = _go.transform;
		// Each vertex goes through scale, rotation and position as the internal
		// Transform.TransformPoint does, then is projected on _normal; a max below zero puts the
		// whole piece on the back side of the plane.
		float[] _d = mesh(_go).vertices.Select(v => Vector3.Dot(_t.position + _t.rotation * new Vector3(v.x * _t.localScale.x, v.y * _t.localScale.y, v.z * _t.localScale.z) - _point, _normal)).ToArray();
		return new[] { _d.Min(), _d.Max() };
	}

	// a unit box of the test's own at (_x, _y), on the cutter's layer
	static GameObject box(string _name, float _x, float _y)
	{
		GameObject _go = GameObject.CreatePrimitive(PrimitiveType.Cube);
		_go.name = _name;
		// z -20 is the depth the cut tests also give their swipe points.
		_go.transform.position = new Vector3(_x, _y, -20);
		_go.layer = 8;
		return _go;
	}

	static bool cut(Vector3 _down, Vector3 _up)
	{
		CalnelixCutter _cutter = Camera.main.GetComponent<CalnelixCutter>();
		// cut takes the press point first, but setMouseUpAndDownPosition takes the release point
		// first, so the two are swapped on the way in.
		_cutter.setMouseUpAndDownPosition(_up, _down);
		return _cutter.tryToSplitObject();
	}

	// x moved by _t over one second
	static float moved(Transform _t)
	{
		float _x = _t.position.x;
		// Time.deltaTime is timeScale/30, so at timeScale 1 these 30 frames are one second of
		// play.
		Play.frames(30);
		return _t.position.x - _x;
	}

	[Fact]
	public void swipeCutsTheTappedBoxInTwo()
	{
		StringWriter _out = Play.start("World1Level1");
		GameObject _box = find("CutableBox");
		Mesh _cube = mesh(_box);
		// The tap at (11, 2) makes the box cuttable, moving it to layer 8 as
		// tapDropsBoardOrMakesBoxCuttable shows, before any swipe.
		Play.click(sx(11), sy(2));
		// A swipe three units to the right of the tap point must leave the box whole and silent.
		Play.swipe(sx(14), sy(5), sx(14), sy(-1));
		Assert.Null(find("CutableBox(Clone)"));
		Assert.False(heard(_out, "[sound] decoup"));
		Play.swipe(sx(11), sy(5), sx(11), sy(-1));
		GameObject _clone = find("CutableBox(Clone)");
		foreach (GameObject _piece in new[] { _box, _clone }) {
			MeshCollider _collider = _piece.GetComponent<MeshCollider>();
			Assert.NotSame(_cube, mesh(_piece));
			// Each piece gets a new mesh of its own, not the original cube mesh, and its collider
			// uses that same mesh.
			Assert.Same(mesh(_piece), _collider.sharedMesh);
			Assert.True(_collider.convex);
		}
		Assert.NotSame(mesh(_box), mesh(_clone));
		// the swipe runs down x 11: the original keeps the right, the copy the left, 0.1 apart
		Vector3 _x = new Vector3(1, 0, 0);
		// Worked: the cut line is x 11, the kept piece starts at 11.05 and the copy ends at 10.95,
		// so 11.05 − 10.95 = 0.1.
		Assert.Equal(0.1f, side(_box, Vector3.zero, _x)[0] - side(_clone, Vector3.zero, _x)[1], 4);
		Assert.Equal(11.05f, side(_box, Vector3.zero, _x)[0], 4);
		Assert.True(heard(_out, "[sound] decoup"));
	}

	[Fact]
	public void warmUpCutSplitsInitBox()
	{
		Play.start("World1Level1");
		Assert.Null(find("CutterInit"));
		// on either side of the warm-up line from (2.6, 3.1) to (-2.3, -2.7)
		Vector3 _normal = Vector3.Cross(new Vector3(-4.9f, -5.8f, 0), new Vector3(0, 0, 1)).normalized, _start = new Vector3(2.6f, 3.1f, -20);
		Assert.Equal(-0.05f, side(find("InitBox"), _start, _normal)[1], 4);
		Assert.Equal(0.05f, side(find("InitBox(Clone)"), _start, _normal)[0], 4);
	}

	[Fact]
	public void tapDropsBoardOrMakesBoxCuttable()
	{
		Play.start("World1Level1");
		GameObject _board = find("Board"), _box = find("CutableBox");
		// The tap at (−12, 2) is on the board; the box stays on layer 0 until its own tap at (11,
		// 2).
		Play.click(sx(-12), sy(2));
		Assert.True(_board.rigidbody.useGravity);
		Assert.False(_board.rigidbody.isKinematic);
		Assert.True(_board.GetComponent<MeshCollider>().enabled);
		Assert.Null(_board.GetComponent<BoxCollider>());
		Assert.Equal(10, _board.layer);
		Assert.Equal(0, _box.layer);
		Play.click(sx(11), sy(2));
		Assert.Equal(8, _box.layer);
		Color _color = _box.renderer.material.color;
		Assert.Equal(new[] { .61f, .48f, .27f }, new[] { _color.r, _color.g, _color.b });
		Assert.Null(_box.GetComponent<GravityUseScript>());
	}

	[Fact]
	public void platformMovesWhileRunningAndTurnsAtTheEnds()
	{
		Play.start("World1Level1");
		Transform _platform = find("Platform").transform;
		// The platform starts moving toward −x at 0.05 units a second; touching Max turns it
		// toward +x and touching Min turns it back.
		Assert.Equal(-0.05f, moved(_platform), 4);
		Play.touch("Platform", "Max");
		Assert.Equal(0.05f, moved(_platform), 4);
		Play.touch("Platform", "Min");
		Assert.Equal(-0.05f, moved(_platform), 4);
		// Set directly, the end mode stops the platform where it is.
		ZaltevikGameManager.gameMode = MODE.END;
		Assert.Equal(0f, moved(_platform));
	}

	[Fact]
	public void teleporterMovesAFallingBoardToTheHole()
	{
		StringWriter _out = Play.start("World1Level1");
		Transform _board = find("Board").transform;
		// Before the board is dropped, the teleporter leaves it alone at full scale 5.
		Play.touch("Teleporter", "Board");
		Assert.Equal(5f, _board.localScale.x);
		Play.click(sx(-12), sy(2));
		Play.touch("Teleporter", "Board");
		// Right after the touch the board is shrinking in place at x −12; 20 frames later it
		// stands at (13, 8, −20) at full scale again.
		Assert.InRange(_board.localScale.x, 0.1f, 4.9f);
		Assert.Equal(-12f, _board.position.x);
		Assert.True(heard(_out, "[sound] teleporter"));
		Play.frames(20);
		Assert.Equal(new Vector3(13, 8, -20), _board.position);
		Assert.Equal(5f, _board.localScale.x);
	}

	[Fact]
	public void keyTakesTheSpiderAwayAndOpensTheDoor()
	{
		Play.start("World1Level1");
		GameObject _door = find("Door");
		Transform _key = find("Key").transform;
		Play.touch("Key", "BatPrefab");
		Assert.Null(_door.collider);
		Assert.True(_door.transform.GetChild(0).GetComponent<ParticleAnimator>().autodestruct);
		Play.frames(15);
		// After 15 frames the door is partway through a turn and a shrink; after 65 it has shrunk
		// to zero and the key has risen to y 12.5.
		Assert.InRange(_door.transform.rotation.eulerAngles.z, 1, 359);
		Assert.InRange(_door.transform.localScale.x, 0.1f, 0.9f);
		Assert.InRange(_key.position.y, 8.5f, 12f);
		Play.frames(50);
		Assert.Equal(12.5f, _key.position.y);
		Assert.Equal(Vector3.zero, _door.transform.localScale);
	}

	[Fact]
	public void batCollectsStarsAndAnythingCollectsTheFlare()
	{
		StringWriter _out = Play.start("World1Level1");
		// The star ignores the ground but is taken by the bat; the flare is taken even by the
		// ground and counts as a second star.
		Play.touch("Star", "Ground");
		Assert.NotNull(find("Star"));
		Play.touch("Star", "BatPrefab");
		Assert.Equal(1, ZaltevikGameManager.instance.getNbStars());
		Assert.True(heard(_out, "[sound] star"));
		Assert.Null(find("Star"));
		Play.touch("Flare", "Ground");
		Assert.Equal(2, ZaltevikGameManager.instance.getNbStars());
		Assert.True(heard(_out, "[sound] star2"));
		Assert.Null(find("Flare"));
	}

	[Theory]
	[InlineData(1, "MAX_LEVEL_1")]
	[InlineData(ZaltevikGameManager.NB_LEVELS_BY_WORLD, "MAX_WORLD")]
	public void batInTheHouseWinsAndUnlocks(int _level, string _unlocked)
	{
		StringWriter _out = Play.start("World1Level1");
		// Set after the start, the level number decides what a win unlocks: level 1 raises
		// MAX_LEVEL_1 to 2, and the world's last level raises MAX_WORLD to 2.
		ZaltevikGameManager.CURRENT_LEVEL = _level;
		Transform _bat = find("BatPrefab").transform;
		Play.touch("Star", "BatPrefab");
		Play.touch("BatPrefab", "HousePrefab");
		// Five frames in, the bat is on its way into the house and shrinking; by frame 20 it is
		// gone and the round waits in BEFORE_END with no statistics sent yet.
		Play.frames(5);
		Assert.InRange(_bat.localScale.x, 0.1f, 0.9f);
		Assert.InRange(_bat.position.x, -7.9f, 12.9f);
		Play.frames(15);
		Assert.Null(find("BatPrefab"));
		Assert.Equal(MODE.BEFORE_END, ZaltevikGameManager.gameMode);
		Assert.Empty(stats(_out));
		// 40 more frames, 60 in all (two seconds at 1/30 s a frame), reach END: the popup, one lit
		// and two dark stars for the one star taken, the unlock, and exactly one statistics
		// request.
		Play.frames(40);
		Assert.Equal(MODE.END, ZaltevikGameManager.gameMode);
		Assert.Single(Play.drawn("popup/sprite_popup_congratulation"));
		Assert.Single(Play.drawn("img_level_star"));
		Assert.Equal(2, Play.drawn("img_level_star_disabled").Count);
		Assert.Equal(2, PlayerPrefs.GetInt(_unlocked));
		Assert.Equal(1, PlayerPrefs.GetInt("STARS_1_" + _level));
		string _stat = Assert.Single(stats(_out));
		// The .example domain is reserved and never resolves, so the request ends in WWW's
		// name-resolution message.
		Assert.StartsWith("[http] GET http://stats-api.example/update/game/level?world=1&level=" + _level + "&star=1&", _stat);
		Assert.Contains("&state=1&", _stat);
		Assert.EndsWith("(Could not contact DNS servers)", _stat);
	}

	[Fact]
	public void batOnTheGroundLosesTheRound()
	{
		StringWriter _out = Play.start("World1Level1");
		GameObject _bat = find("BatPrefab");
		Play.touch("Ground", "BatPrefab");
		Play.frames(10);
		// Ten frames after touching the ground the bat is fully transparent and its child's
		// particles are on.
		Assert.Equal(0f, _bat.renderer.material.color.a);
		Assert.True(_bat.transform.GetChild(0).GetComponent<ParticleRenderer>().enabled);
		Assert.Equal(MODE.BEFORE_END, ZaltevikGameManager.gameMode);
		Play.frames(40);
		Assert.Single(Play.drawn("popup/sprite_popup_mission_failed"));
		Assert.Contains("&state=0&", Assert.Single(stats(_out)));
	}

	[Fact]
	public void onlyTheFirstFinishCounts()
	{
		StringWriter _out = Play.start("World1Level1");
		Play.touch("BatPrefab", "HousePrefab");
		Play.frames(20);
		// A loss reported after the win is ignored: the win, its popup and its single statistics
		// line stay.
		ZaltevikGameManager.instance.finishGameAndLose();
		Play.frames(40);
		Assert.True(ZaltevikGameManager.instance.isGameWon());
		Assert.Single(Play.drawn("popup/sprite_popup_congratulation"));
		Assert.Contains("&state=1&", Assert.Single(stats(_out)));
	}

	// through the middle: four side faces crossed, one end kept and one dropped; a corner cut off obliquely; a box turned around; a horizontal swipe
	[Theory]
	[InlineData(-6, 0, -6, -4, 0, 22, 22)]
	[InlineData(-7, -1.2f, -5.2f, -3, 0, 24, 16)]
	[InlineData(-6, 0, -6, -4, 180, 22, 22)]
	[InlineData(-8, -2, -4, -2, 0, 22, 22)]
	public void cutKeepsEachSideOfTheGapAndClosesThePieces(float _x1, float _y1, float _x2, float _y2, float _turn, int _kept, int _copied)
	{
		Play.start("World1Level1");
		GameObject _box = box("Box", -6, -2);
		Quaternion _rotation = Quaternion.identity;
		// For the third row the box is turned 180° about y, so the kept side must still follow the
		// swipe and not the box's own axes.
		_rotation.eulerAngles = new Vector3(0, _turn, 0);
		_box.transform.rotation = _rotation;
		Vector3 _down = new Vector3(_x1, _y1, -20), _up = new Vector3(_x2, _y2, -20);
		Assert.True(cut(_down, _up));
		GameObject _clone = find("Box(Clone)");
		// Worked for the first row: the direction is (0, −1, 0) and its cross with +z is (−1, 0,
		// 0), so the kept box lies at x ≥ −5.95 and the copy at x ≤ −6.05.
		Vector3 _normal = Vector3.Cross((_up - _down).normalized, new Vector3(0, 0, 1)).normalized;
		Assert.Equal(-0.05f, side(_box, _down, _normal)[1], 4);
		Assert.Equal(0.05f, side(_clone, _down, _normal)[0], 4);
		// _kept and _copied are the triangle counts of the original and of the clone after the
		// cut.
		Assert.Equal(new[] { _kept, _copied }, new[] { mesh(_box).triangles.Length / 3, mesh(_clone).triangles.Length / 3 });
		// closed and wound one way: every edge runs once each way
		foreach (GameObject _piece in new[] { _box, _clone }) {
			int[] _t = mesh(_piece).triangles;
			Dictionary<(int, int), int> _edges = new Dictionary<(int, int), int>();
			for (int i = 0; i < _t.Length; i++) {
				// _b is the next corner of the same triangle, wrapping from the third back to the
				// first, so each triangle gives its three directed edges.
				int _a = _t[i], _b = _t[i % 3 == 2 ? i - 2 : i + 1];
				_edges[(_a, _b)] = _edges.GetValueOrDefault((_a, _b)) + 1;
			}
			// Each directed edge must occur once and its reverse once: a gap would leave a reverse
			// missing, and a flipped triangle would double an edge.
			Assert.All(_edges, e => Assert.Equal((1, 1), (e.Value, _edges.GetValueOrDefault((e.Key.Item2, e.Key.Item1)))));
		}
	}

	[Fact]
	public void cutterRefusesSplittedPiecesAndCutsOnlyTheEnteredObject()
	{
		Play.start("World1Level1");
		Vector3 _down = new Vector3(-8, -2, -20), _up = new Vector3(-1, -2, -20);
		GameObject _box = box("Box", -6, -2);
		_box.tag = "splitted";
		// A piece tagged splitted is refused outright.
		Assert.False(cut(_down, _up));
		_box.tag = "Untagged";
		// the backward ray sees only the entered box (moved to layer 9): an object already there is another
		GameObject _other = box("Other", -3, -2);
		_other.layer = 9;
		// The refused cut also leaves the entered box back on layer 8.
		Assert.False(cut(_down, _up));
		Assert.Equal(8, _box.layer);
		Assert.Null(find("Box(Clone)"));
		// so with both on layer 8 the swipe cuts the box it entered, not the other
		_other.layer = 8;
		Assert.True(cut(_down, _up));
		Assert.NotNull(find("Box(Clone)"));
		Assert.Null(find("Other(Clone)"));
	}

	[Theory]
	[InlineData(1024, 768, 12.5f, 0.5f, 9.5f, 45f, 9f, -9.1f)]
	[InlineData(1200, 800, 10f, 0f, 8f, 4f, 1f, -9f)]
	[InlineData(1280, 768, 10f, 0f, 8f, 4f, 1f, -9f)]
	[InlineData(1280, 720, 9.4f, 0f, 8f, 37f, 7.4f, -9f)]
	public void screenRatioAdjustsCameraAndScenery(int _width, int _height, float _size, float _cameraY, float _backgroundY, float _foregroundWidth, float _foregroundDepth, float _foregroundY)
	{
		Play.start("World1Level1", _width, _height);
		// Ratios 1.5 (1200x800) and about 1.67 (1280x768) give the same values; 4:3 (1.33) raises
		// the size to 12.5 and 16:9 (1.78) lowers it to 9.4.
		Assert.Equal(_size, Camera.main.orthographicSize);
		Assert.Equal(_cameraY, Camera.main.transform.position.y);
		Assert.Equal(_backgroundY, find("Background").transform.position.y);
		Transform _foreground = find("Foreground").transform;
		Assert.Equal(new Vector3(_foregroundWidth, 1, _foregroundDepth), _foreground.localScale);
		// Only the foreground's y is compared to 4 decimals; the other values must match exactly.
		Assert.Equal(_foregroundY, _foreground.position.y, 4);
	}
}
