// Stands in for the game's scene files: for each scene the code loads, the objects it starts with, named and tagged as the code looks them up.
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
	public static void Register()
	{
		Host.Scenes["CompanyLogo"] = () => { MainCamera(); Obj("CompanyLogo").AddComponent<CompanyLogo>(); };
		Host.Scenes["Title"] = Title;
		Host.Scenes["VersionUpdate"] = () => { MainCamera(); Obj("UI Root").AddComponent<VersionUpdate>(); };
		Host.Scenes["blocked"] = () => { MainCamera(); Obj("UI Root").AddComponent<Blocked>(); };
		Host.Scenes["warning"] = () => { MainCamera(); Obj("UI Root").AddComponent<Warning>(); };
		Host.Scenes["Lobby"] = Lobby;
		Host.Scenes["Loading"] = () => { MainCamera(); Obj("UI Root").AddComponent<LoadingScene>(); };
		for (int nDay = 1; nDay <= 25; nDay++)
			Host.Scenes["Day" + nDay.ToString("00")] = Stage;
		Host.Scenes["Infinity"] = Stage;
		Host.Scenes["Ending_Airport"] = Ending;
	}

	static GameObject Obj(string strName, GameObject parent = null, string strTag = null)
	{
		GameObject obj = new GameObject(strName);
		if (parent != null)
		{
			obj.transform.parent = parent.transform;
			obj.transform.localPosition = Vector3.zero;
		}
		if (strTag != null)
			obj.tag = strTag;
		return obj;
	}

	static GameObject MainCamera()
	{
		GameObject obj = Obj("Main Camera", null, "MainCamera");
		obj.AddComponent<Camera>();
		return obj;
	}

	static void Light()
	{
		Obj("Directional light").AddComponent<Light>();
	}

	// The image effects the graphics option switches off sit on the camera beside the scene script.
	static void ImageEffects(GameObject obj)
	{
		obj.AddComponent<VignetteAndChromaticAberration>();
		obj.AddComponent<BloomAndFlares>();
		obj.AddComponent<ScreenSpaceAmbientOcclusion>();
	}

	static void Title()
	{
		GameObject camera = MainCamera();
		ImageEffects(camera);
		// The blinking label's text is the scene's; the code only switches it on and off.
		UILabel touch = Obj("m_lbTouchtoStart", camera).AddComponent<UILabel>();
		touch.text = "Touch to Start";
		camera.AddComponent<TitleScene>().m_lbTouchtoStart = touch;
		Light();
	}

	static void Lobby()
	{
		MainCamera();
		Light();
		LobbyScene lobby = Obj("UI Root").AddComponent<LobbyScene>();

		// The stage preview's day buttons, named as OnPressDayButton compares them.
		for (int i = 0; i < lobby.m_ibDay.Length; i++)
			lobby.m_ibDay[i] = Obj("ib_Day0" + (i + 1), lobby.gameObject).AddComponent<UIButton>();

		// Inventory list: grid inside a scroll view inside the list panel.
		lobby.m_menuInventory = Obj("m_menuInventory", lobby.gameObject);
		lobby.m_objInvenItemList = Obj("m_objInvenItemList", lobby.m_menuInventory);
		GameObject scroll = Obj("InvenScrollView", lobby.m_objInvenItemList);
		scroll.AddComponent<UIScrollView>();
		lobby.m_objInvenItemGrid = Grid("m_objInvenItemGrid", scroll);
		lobby.m_objInvenItemGrid.AddComponent<InventoryItemAddList>();

		// Store weapon list.
		lobby.m_menuStore = Obj("m_menuStore", lobby.gameObject);
		lobby.m_objStoreWeaponList = Obj("m_objStoreWeaponList", lobby.m_menuStore);
		Grid("StoreWeaponGrid", lobby.m_objStoreWeaponList).AddComponent<StoreWeaponItemAddList>();
		// The random box's ad button, named as OnPressBuyRandomBox compares it; the lobby disables it
		// while the ad waits.
		lobby.m_ibRadomBox_AD = Obj("ib_BuyRandomBox_AD", lobby.m_menuStore).AddComponent<UIButton>();

		// Ranking: the list grid and, beside it (the list clears its children), the first-place row.
		lobby.m_obRankingMode = Obj("m_obRankingMode", lobby.gameObject);
		lobby.m_objRankListGrid = Grid("m_objRankListGrid", lobby.m_obRankingMode);
		RankUserAddList rank = lobby.m_objRankListGrid.AddComponent<RankUserAddList>();
		rank.m_objRankOnPlayer = Obj("m_objRankOnPlayer", lobby.m_obRankingMode);
		Prefabs.RankRow(rank.m_objRankOnPlayer, false);

		// Attendance board: 28 buttons, each with its AttendanceButton (button image, day label,
		// item image, item name, check mark).
		lobby.m_objAttendance = Obj("m_objAttendance", lobby.gameObject);
		for (int i = 0; i < lobby.m_btnAttendance.Length; i++)
		{
			GameObject button = Obj("m_btnAttendance[" + i + "]", lobby.m_objAttendance);
			button.AddComponent<UISprite>();
			button.AddComponent<BoxCollider>();
			lobby.m_btnAttendance[i] = button.AddComponent<UIButton>();
			Obj("Day", button).AddComponent<UILabel>().text = "Day " + (i + 1);
			Obj("ItemIcon", button).AddComponent<UISprite>();
			Obj("ItemName", button).AddComponent<UILabel>();
			Obj("Check", button).AddComponent<UISprite>();
			button.AddComponent<AttendanceButton>();
		}
	}

	static GameObject Grid(string strName, GameObject parent)
	{
		GameObject obj = Obj(strName, parent);
		obj.AddComponent<UIGrid>();
		return obj;
	}

	// Day01..Day25 and Infinity: the play camera with GameControl, the sun, the ground (bodies
	// fall), where the player starts, the exit that ends a day, one car whose alarm a bullet can
	// set off, a car that drives, the minimap and a blinking sign.
	static void Stage()
	{
		GameObject camera = MainCamera();
		GameControl control = camera.AddComponent<GameControl>();
		Light();

		// The pause menu, the result popup and the message box hold what they show.
		Panel(control, "m_objPauseMenu", "m_lbResume", "m_lbBacktoLobby", "m_lbControllerSetup", "m_lbEasyControl", "m_lbNormalControl",
			"m_lbSensitive", "m_tgEasyControl", "m_tgNormalControl", "m_sldSensitive");
		Panel(control, "m_objResultPopup", "m_sprResultPopup", "m_sprResultText", "m_sprResultStar1", "m_sprResultStar2", "m_sprResultStar3",
			"m_sprResultCheck1", "m_sprResultCheck2", "m_sprResultCheck3", "m_sprResultCheck4", "m_sprResultExp", "m_lbResultLv",
			"m_lbResultExpReward", "m_lbResultGoldReward", "m_lbResultScoreReward", "m_lbHitRate", "m_lbZombieKill", "m_lbCombo");
		Panel(control, "m_objMessageBox", "m_ibMessageNo", "m_ibMessageYes", "m_ibMessageOK", "m_lbMessage");

		GameObject ground = Obj("Ground");
		ground.transform.position = new Vector3(0f, -0.5f, 0f);
		ground.AddComponent<BoxCollider>().size = new Vector3(1000f, 1f, 1000f);

		Obj("Start", null, "Start").transform.position = new Vector3(0f, 0f, 0f);

		GameObject exit = Obj("Exit", null, "Exit");
		exit.transform.position = new Vector3(0f, 1f, 26f);
		exit.AddComponent<BoxCollider>().size = new Vector3(10f, 4f, 2f);

		GameObject car = Obj("AlarmVehicle", null, "AlarmVehicles");
		car.transform.position = new Vector3(30f, 1f, 12f);
		car.AddComponent<BoxCollider>().size = new Vector3(2f, 1.5f, 4.5f);

		// A car that drives (steering wheel and throttle, or the arrow keys).
		GameObject drivable = Obj("Car");
		drivable.transform.position = new Vector3(-30f, 1f, 12f);
		drivable.AddComponent<CharacterController>();
		drivable.AddComponent<CarMove>();

		// The minimap: the camera GameControl keeps over the player, held by UIViewport to the
		// HUD's map frame (two corners in front of the play camera), with the map's player marker.
		GameObject miniMap = Obj("MiniMap Camera");
		control.m_MiniMapCamera = miniMap.AddComponent<Camera>();
		UIViewport viewport = miniMap.AddComponent<UIViewport>();
		viewport.topLeft = Obj("MiniMapTopLeft", camera).transform;
		viewport.topLeft.localPosition = new Vector3(0.5f, 0.5f, 1f);
		viewport.bottomRight = Obj("MiniMapBottomRight", camera).transform;
		viewport.bottomRight.localPosition = new Vector3(0.9f, 0.1f, 1f);
		miniMap.AddComponent<InGameMap>();

		// A blinking sign and the light it casts.
		GameObject sign = Obj("Sign");
		sign.AddComponent<MeshRenderer>();
		sign.AddComponent<SignBlink>();
		GameObject signLight = Obj("SignLight");
		signLight.AddComponent<Light>();
		signLight.AddComponent<SignLightBlink>();
	}

	// The panel field strPanel of script, and inside it an object for each field named, with the field's component.
	static void Panel(MonoBehaviour script, string strPanel, params string[] strFields)
	{
		GameObject panel = Obj(strPanel, script.gameObject);
		script.GetType().GetField(strPanel).SetValue(script, panel);
		foreach (string strField in strFields)
		{
			System.Reflection.FieldInfo field = script.GetType().GetField(strField);
			field.SetValue(script, Obj(strField, panel).AddComponent(field.FieldType));
		}
	}

	// The ending: the plane the camera follows, on its own, with its engine sound.
	static void Ending()
	{
		GameObject camera = MainCamera();
		ImageEffects(camera);
		camera.AddComponent<AudioSource>();
		GameObject plane = Obj("Airplane");
		plane.AddComponent<AudioSource>();
		GameEnding ending = camera.AddComponent<GameEnding>();
		ending.m_objPlayer = plane;
		// The credits' skip button (its label's text is the scene's) sends the scene's one handler.
		GameObject skip = Obj("m_ibSkipStffRoll", camera);
		ending.m_ibSkipStffRoll = skip.AddComponent<UIButton>();
		UIButtonMessage message = skip.AddComponent<UIButtonMessage>();
		message.target = camera;
		message.functionName = "OnPressResultPopup";
		ending.m_lbSkipStffRoll = Obj("m_lbSkipStffRoll", camera).AddComponent<UILabel>();
		ending.m_lbSkipStffRoll.text = "Skip";
		Light();
	}
}
