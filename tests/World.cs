/*
 * Shared base for all tests. Its static constructor registers the scenes and starts the server
 * thread on port 8651 once for the assembly, and each instance deletes the prefs file, resets the
 * engine and points DalrilinNet at that server. Parallel runs are turned off because every test
 * shares that server, Console.Out and the engine's static state.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new world with no PlayerPrefs, its posts going to a server stand-in of its own.
/// </summary>
public class World {
	protected const string ServerAddress = "http://127.0.0.1:8651/";

	static World() {
		Scenes.Register();
		new Thread(() => Server.Main(new[] { "8651" })) { IsBackground = true }.Start();
		// Polls up to 50 times, 100 ms apart (about 5 seconds), until a TCP connect succeeds; if
		// none does, the tests still go ahead.
		for (int tries = 0; tries < 50; tries++) {
			try {
				new TcpClient("127.0.0.1", 8651).Dispose();
				break;
			}
			catch (SocketException) {
				Thread.Sleep(100);
			}
		}
	}

	public World() {
		File.Delete("PlayerPrefs.txt");
		Engine.Reset();
		DalrilinNet.BaseAddress = ServerAddress;
	}

	/// <summary>
	/// From the boot scene to the menu.
	/// </summary>
	protected static void Boot() {
		Engine.Load("0-Loading");
		Engine.Run(6f);
		Assert.True(GameObject.Find("/Menu"));
	}

	protected static T Find<T>(string path) where T : Component {
		return GameObject.Find(path).GetComponent<T>();
	}

	protected static bool Click(string path) {
		tk2dUIItem item = Find<tk2dUIItem>(path);
		// A press the item refuses returns false here, with no release.
		if (!item.Press()) return false;
		item.Release();
		return true;
	}

	protected static string Output(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		}
		finally {
			// The console is restored even when the action throws.
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected static bool Logged(string line) {
		// The lock on Server.Events guards the read against the server thread adding to the
		// collection.
		lock (Server.Events) {
			return Server.Events.Contains(line);
		}
	}
}
