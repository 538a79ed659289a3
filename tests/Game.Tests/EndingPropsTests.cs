using System;
using UnityEngine;
using Xunit;

/// <summary>The ending (cutscene clock, credits, skip to the lobby) and the day scenes' props (minimap, sign, car), through the Player's tables.</summary>
public class EndingPropsTests : GameTest
{
	[Fact]
	public void EndingFliesOffRollsTheCreditsAndSkipReturnsToTheLobby()
	{
		Boot.Start("Ending_Airport");
		GameObject plane = GameObject.Find("Airplane");
		GameObject credit = GameObject.Find("Main Camera").transform.Find("m_objCredit").gameObject;

		// The plane rolls along the ground until 14 s, the camera keeping its offset.
		Commands.Execute("wait 13.5");
		Assert.True(plane.transform.position.z > 80f);
		Assert.Equal(0f, plane.transform.position.y);
		Assert.Equal(plane.transform.position + new Vector3(9f, 10f, 0f), Camera.main.transform.position);

		// Then it climbs, the screen fades and the credits start.
		Commands.Execute("wait 9");
		Assert.True(plane.transform.position.y > 10f);
		Assert.True(credit.activeSelf);

		// The skip button does nothing until it shows, 12 s into the credits.
		Commands.Execute("click m_ibSkipStffRoll");
		Commands.Execute("wait 10");
		Assert.Equal("Ending_Airport", Host.SceneName);
		Commands.Execute("screen");
		Assert.DoesNotContain("  m_lbSkipStffRoll: Skip", m_listOutput);

		Commands.Execute("wait 2");
		Commands.Execute("screen");
		Assert.Contains("  m_lbSkipStffRoll: Skip", m_listOutput);
		Commands.Execute("click m_ibSkipStffRoll");
		Commands.Execute("wait 0.1");
		Assert.Equal("Lobby", Host.SceneName);
	}

	[Fact]
	public void EndingSilencesTheEngineStartsTheMusicOnceAndStopsTheCreditsAt1140()
	{
		Boot.Start("Ending_Airport");
		AudioSource engine = GameObject.Find("Main Camera").GetComponent<AudioSource>();
		Transform credit = GameObject.Find("Main Camera").transform.Find("m_objCredit");

		// The engine fades out between 16.5 and 17 s; then the plane sound and the music start.
		Commands.Execute("wait 16.8");
		Assert.True(engine.volume > 0f && engine.volume < 0.4f);
		Commands.Execute("wait 0.4");
		Assert.Equal(0f, engine.volume);

		// 21.5 s of fade, then 2440 units at 25 per second; the music was started once.
		Commands.Execute("wait 103");
		Assert.Equal(new Vector3(0f, 1140f, 0f), credit.localPosition);
		AudioSource[] sounds = GameObject.Find("SoundManager").GetComponents<AudioSource>();
		Assert.Single(sounds, s => s.played != null && s.played.name == "Music/bgm_ending" && s.loop);
		Assert.Single(sounds, s => s.played != null && s.played.name == "Sound/plane_fly_new");
	}

	[Fact]
	public void DayPropsFollowThePlayerOnTheMinimapAndBlink()
	{
		Boot.Start("Day01");
		Commands.Execute("axis Joystick0 0 1 2");
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		GameObject miniMap = GameObject.Find("MiniMap Camera");
		Transform marker = miniMap.transform.Find("m_sprPlayer");

		// The marker: world z on the map's x, negative world x on its y, 2.5 pixels a unit.
		Vector3 pos = player.transform.position;
		Assert.True(pos.z > 1f);
		Assert.Equal((pos.z - 146.75f) * 2.5f + 165f, marker.localPosition.x, 3);
		Assert.Equal((-75.29f - pos.x) * 2.5f - 155f, marker.localPosition.y, 3);

		// The minimap camera stays over the play camera, in the HUD frame's upper right corner.
		Camera camera = miniMap.GetComponent<Camera>();
		Assert.Equal(Camera.main.transform.position - new Vector3(0f, 19f, 0f), miniMap.transform.position);
		Assert.True(camera.enabled && camera.rect.x > 0.5f && camera.rect.y > 0.5f && camera.rect.x + camera.rect.width <= 1f && camera.rect.y + camera.rect.height <= 1f);
		Assert.Equal(camera.rect.height, camera.orthographicSize, 4);

		// Within 2 s the sign pulses between 0.5 and 1, its light between 0.5 and 1.5.
		Material sign = GameObject.Find("Sign").GetComponent<MeshRenderer>().material;
		Light light = GameObject.Find("SignLight").GetComponent<Light>();
		float fSignMin = 9f, fSignMax = 0f, fLightMin = 9f, fLightMax = 0f;
		for (int i = 0; i < 60; i++)
		{
			Host.Frame();
			fSignMin = Math.Min(fSignMin, sign.color.r);
			fSignMax = Math.Max(fSignMax, sign.color.r);
			fLightMin = Math.Min(fLightMin, light.intensity);
			fLightMax = Math.Max(fLightMax, light.intensity);
		}
		Assert.Equal(0.5f, fSignMin, 3);
		Assert.Equal(1f, fSignMax, 3);
		Assert.Equal(0.5f, fLightMin, 3);
		Assert.Equal(1.5f, fLightMax, 3);
	}

	[Fact]
	public void TheCarDrivesOnItsThrottleAndTurnsOnlyWhileItDrives()
	{
		Boot.Start("Day01");
		// 5 units a second on the throttle; steering alone neither turns nor moves it.
		Transform car = GameObject.Find("Car").transform;
		Vector3 carStart = car.position;
		Commands.Execute("axis steeringWheel 1 0 1");
		Assert.Equal(carStart, car.position);
		Assert.Equal(0f, car.eulerAngles.y, 3);
		Commands.Execute("axis moveJoystick 0 1 2");
		Assert.Equal(carStart.z + 10f, car.position.z, 0);

		// Both held for a second: a degree a frame, each frame's step along the new heading.
		Vector3 carExpected = car.position;
		for (int i = 1; i <= 30; i++)
			carExpected += new Vector3((float)Math.Sin(i * Math.PI / 180), 0f, (float)Math.Cos(i * Math.PI / 180)) * (5f / 30f);
		Commands.Execute("axis moveJoystick 0 1 steeringWheel 1 0 1");
		Assert.Equal(30f, car.eulerAngles.y, 2);
		Assert.Equal(carExpected.x, car.position.x, 2);
		Assert.Equal(carExpected.z, car.position.z, 2);
	}

	[Fact]
	public void MinimapMarksTheMapsOwnPointAndHidesWithItsFrame()
	{
		Boot.Start("Day01");
		Commands.Execute("wait 0.5");
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		GameObject miniMap = GameObject.Find("MiniMap Camera");

		player.transform.position = new Vector3(-75.29f, 0f, 146.75f);
		Host.Frame();
		Vector3 marker = miniMap.transform.Find("m_sprPlayer").localPosition;
		Assert.Equal(165f, marker.x, 3);
		Assert.Equal(-155f, marker.y, 3);

		GameObject.Find("MiniMapTopLeft").SetActive(false);
		Host.Frame();
		Assert.False(miniMap.GetComponent<Camera>().enabled);
	}
}
