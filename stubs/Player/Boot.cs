// Stands in for the Unity player's start-up: registers the scene and prefab tables, starts the game server stand-in and loads the first scene.
using System.Net;
using System.Net.Http;
using UnityEngine;

public static class Boot
{
	static bool s_bRegistered;

	/// <summary>Loopback port of the game server stand-in (0 until the first Start).</summary>
	public static int Port;

	/// <summary>Registers the tables and starts the server once per process, then loads the scene.</summary>
	public static void Start(string strScene)
	{
		if (!s_bRegistered)
		{
			Scenes.Register();
			Prefabs.Register();
			Host.OnBuilt = Wiring.Wire;
			s_bRegistered = true;
		}

		if (Port == 0)
		{
			Port = GameServer.Start();
			// The code's fixed URLs (game-server.example, lobby-server.example, rank.example) go
			// through this proxy to the stand-in.
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + Port);
		}

		Host.LoadScene(strScene);
	}
}
