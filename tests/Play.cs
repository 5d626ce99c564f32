// Test helper: starts the Player's scenes on a clean engine and feeds frames, clicks, swipes and contacts.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public const int WIDTH = 1280, HEIGHT = 800;
	static Play() { Scenes.register(); }

	// A new run of the game at _scene ("Menu" or "World1Level1"); what the stand-in prints goes to the returned writer
	public static StringWriter start(string _scene, int _width = WIDTH, int _height = HEIGHT)
	{
		Host.Reset();
		Host.SetScreen(_width, _height);
		Host.bannerRemoved = false;
		HttpClient.DefaultProxy = new WebProxy();
		ZaltevikTextureManager.DeleteDictionnaryEntries();
		ZaltevikGameManager.CURRENT_WORLD = 1;
		ZaltevikGameManager.CURRENT_LEVEL = 1;
		ZaltevikGameManager.gameMode = ZaltevikGameManager.GAME_MODE.RUNNING;
		typeof(ZaltevikUIManager).GetField("so_Launched", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		StringWriter _out = new StringWriter();
		Console.SetOut(_out);
		Application.LoadLevel(_scene);
		frames(2);
		return _out;
	}

	public static void frames(int _count)
	{
		for (int i = 0; i < _count; i++) Host.RunFrame();
	}

	// screen fractions, y down
	public static void mouse(float _x, float _y, bool _pressed)
	{
		Host.SetMouse(_x * Screen.width, (1 - _y) * Screen.height, _pressed);
		Host.RunFrame();
	}

	public static void click(float _x, float _y)
	{
		mouse(_x, _y, true);
		mouse(_x, _y, false);
		Host.RunFrame();
	}

	public static void swipe(float _x1, float _y1, float _x2, float _y2)
	{
		for (int i = 0; i < 4; i++) mouse(_x1 + (_x2 - _x1) * i / 4f, _y1 + (_y2 - _y1) * i / 4f, true);
		mouse(_x2, _y2, false);
	}

	public static void touch(string _a, string _b)
	{
		GameObject.Find(_a).SendMessage("OnTriggerEnter", GameObject.Find(_b).collider);
		Host.RunFrame();
	}

	// the drawn lines naming _texture in the last frame
	public static List<string> drawn(string _texture)
	{
		return Host.drawn.FindAll(l => l.StartsWith("texture " + _texture + " ") || l.StartsWith("label " + _texture + " "));
	}

	// clicks the centre of the _index-th drawing of _texture
	public static void clickOn(string _texture, int _index = 0)
	{
		string[] _w = drawn(_texture)[_index].Split(' ');
		float _x = float.Parse(_w[2]) + float.Parse(_w[4]) / 2, _y = float.Parse(_w[3]) + float.Parse(_w[5]) / 2;
		click(_x / Screen.width, _y / Screen.height);
	}

	// a proxy on 127.0.0.1 that answers every request with _status; the request lines land in the returned list
	public static List<string> proxy(int _status)
	{
		TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
		_listener.Start();
		List<string> _requests = new List<string>();
		new Thread(() => {
			while (true) {
				using (TcpClient _client = _listener.AcceptTcpClient())
				using (NetworkStream _stream = _client.GetStream()) {
					StreamReader _reader = new StreamReader(_stream);
					lock (_requests) _requests.Add(_reader.ReadLine());
					while (_reader.ReadLine() != "") {}
					byte[] _answer = Encoding.ASCII.GetBytes("HTTP/1.1 " + _status + " X\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
					_stream.Write(_answer, 0, _answer.Length);
				}
			}
		}) { IsBackground = true }.Start();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port);
		return _requests;
	}
}
