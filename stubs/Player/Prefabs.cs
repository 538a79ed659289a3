// Stands in for the game's prefab files: for each path the code passes to Resources.Load, the components and children its callers look up.
using UnityEngine;

public static class Prefabs
{
	public static void Register()
	{
		// Characters, each with one of the voice layers PlayerControl reads (21 man, 22 girl, 23 boy1,
		// 24 boy2); which character had which voice is not in the code.
		Character("Player_02", 21);
		Character("Player_03", 24);
		Character("Player_04", 23);
		Character("Player_05", 22);

		foreach (string strName in new[] { "01", "02", "03", "Punk", "BusinessMan", "Sherif", "Police" })
			foreach (string strColor in new[] { "Blue", "Green", "Grey" })
				Monster("SimpleZombies_" + strName + "_" + strColor, MONSTER_CLASS.e_NORMAL);
		Monster("SimpleZombies_Boomer", MONSTER_CLASS.e_BOOMER);
		Monster("SimpleZombies_Tank", MONSTER_CLASS.e_TANK);

		Bullet("bullet_pistol", BulletType.e_NORMAL);
		Bullet("bullet_rifle", BulletType.e_NORMAL);
		Bullet("bullet_sniper", BulletType.e_SNIPER);
		Bullet("bullet_shotgun", BulletType.e_SHOTGUN);
		Host.Prefabs["Bullet/punch"] = obj => { obj.tag = "Bullet"; obj.AddComponent<PunchController>(); Body(obj, 0.5f, false); };
		// The grenade is thrown and falls.
		Host.Prefabs["Bullet/Grenade"] = obj => { obj.tag = "Grenade"; obj.AddComponent<GrenadeController>(); Body(obj, 0.1f, true); };
		// PlayerController's test bullet.
		Host.Prefabs["bullet"] = obj => { obj.tag = "Bullet"; Body(obj, 0.1f, false); };

		foreach (string strName in new[] { "Items_Gold", "Items_Cash", "Items_Ammo", "Items_Magarzine", "Items_EneryBar", "Items_Pills",
			"Items_HealthPack", "Items_MedicBox", "Items_Grenade", "Mat_Pistol", "Mat_Shotgun", "Mat_AssultRifle01", "Mat_AssultRifle02",
			"Mat_SubMachineGun", "Mat_Rifle", "Mat_SniperRifle", "Weapon_Pistol", "Weapon_Shotgun", "Weapon_AssultRifle01",
			"Weapon_AssultRifle02", "Weapon_SubMachineGun", "Weapon_Rifle", "Weapon_SniperRifle" })
			Host.Prefabs["Item/" + strName] = Item;

		// The HP bar over a zombie is the slider itself; the damage number's label is linked by Wiring.
		Host.Prefabs["UI/InGame/NGUI_Slider_HP_Bar"] = obj => obj.AddComponent<UISlider>();
		Host.Prefabs["UI/InGame/NGUI_Monster_Damage"] = obj => obj.AddComponent<MonsterDamageView>();

		Host.Prefabs["UI/Lobby/SelectInvenWeapon"] = obj => InvenRow(obj, new[] { "Name", "State", "Level", "Durability" }, "OnPressInvenInfoWeapon", "OnPressInvenEquipWeapon");
		Host.Prefabs["UI/Lobby/SelectInvenItem"] = obj => InvenRow(obj, new[] { "Name", "State", "Level", "Stack" }, "OnPressInvenInfoItem", "OnPressInvenEquipItem");
		Host.Prefabs["UI/Lobby/BuyWeaponItem"] = BuyWeaponRow;
		Host.Prefabs["UI/Lobby/RankOnPlayer"] = obj => RankRow(obj, true);

		// Particle effects draw nothing here: empty objects.
		foreach (string strName in new[] { "GunFire", "GunFire_01", "GunFire_Shotgun", "Hit_01", "BombExplosion", "SmokePuff",
			"vulcan_muzzle", "BlindPosion_Green", "CFXM3_Hit_Misc_Blood_Gravity" })
			Host.Prefabs["Effect/" + strName] = obj => { };

		Host.Materials.Add("sky_Day");
		Host.Materials.Add("sky_Night");
	}

	static GameObject Child(GameObject parent, string strName)
	{
		GameObject obj = new GameObject(strName);
		obj.transform.parent = parent.transform;
		obj.transform.localPosition = Vector3.zero;
		return obj;
	}

	// A small sphere with a Rigidbody (for contacts); shots fly straight, without gravity.
	static void Body(GameObject obj, float fRadius, bool bGravity)
	{
		obj.AddComponent<SphereCollider>().radius = fRadius;
		obj.AddComponent<Rigidbody>().useGravity = bGravity;
	}

	// PlayerControl finds the model (with the Animator) and the weapons by name anywhere below it;
	// GameControl finds GunFirePoint as a direct child. The capsule sits 0.1 above the root, so the
	// root stands just inside the ground and GameControl's spawn rays from it do not hit the ground.
	static void Character(string strName, int nLayer)
	{
		Host.Prefabs["Character/" + strName] = obj =>
		{
			obj.tag = "Player";
			obj.layer = nLayer;
			CapsuleCollider collider = obj.AddComponent<CapsuleCollider>();
			collider.center = new Vector3(0f, 1.1f, 0f);
			collider.height = 2f;
			collider.radius = 0.4f;
			obj.AddComponent<Rigidbody>();
			obj.AddComponent<PlayerControl>();

			GameObject model = Child(obj, "SimpleMilitary_Characters");
			model.AddComponent<Animator>();
			GameObject weapons = Child(model, "Weapons_Root_jnt");
			foreach (string strWeapon in new[] { "Weapon_Pistol", "Weapon_Shotgun", "Weapon_AssultRifle01", "Weapon_AssultRifle02",
				"Weapon_SubMachineGun", "Weapon_Rifle", "Weapon_SniperRifle" })
				Child(weapons, strWeapon);
			Child(obj, "GunFirePoint").transform.localPosition = new Vector3(0f, 1.5f, 0.8f);
		};
	}

	// ZombieManager reads its CapsuleCollider, Rigidbody and Animator, and places its HP bar at HUD_Pos_Cube.
	static void Monster(string strName, MONSTER_CLASS eClass)
	{
		Host.Prefabs["Monster/" + strName] = obj =>
		{
			obj.tag = "Enemy";
			CapsuleCollider collider = obj.AddComponent<CapsuleCollider>();
			collider.center = new Vector3(0f, 1f, 0f);
			collider.height = 2f;
			collider.radius = eClass == MONSTER_CLASS.e_TANK ? 1f : 0.4f;
			obj.AddComponent<Rigidbody>();
			obj.AddComponent<Animator>();
			obj.AddComponent<ZombieManager>().m_eClass = eClass;
			Child(obj, "HUD_Pos_Cube").transform.localPosition = new Vector3(0f, 2.2f, 0f);
		};
	}

	// bulletController hides the shotgun pellet's renderer and grows its sphere.
	static void Bullet(string strName, BulletType eType)
	{
		Host.Prefabs["Bullet/" + strName] = obj =>
		{
			obj.tag = "Bullet";
			obj.AddComponent<MeshRenderer>();
			Body(obj, 0.1f, false);
			obj.AddComponent<bulletController>().m_eType = eType;
		};
	}

	static void Item(GameObject obj)
	{
		SphereCollider collider = obj.AddComponent<SphereCollider>();
		collider.radius = 0.5f;
		collider.isTrigger = true;
		obj.AddComponent<DropItemManager>();
	}

	static void Button(GameObject parent, string strName, string strFunction, bool bLabel)
	{
		GameObject obj = Child(parent, strName);
		obj.AddComponent<BoxCollider>();
		obj.AddComponent<UIButton>();
		obj.AddComponent<UIButtonMessage>().functionName = strFunction;
		if (bLabel)
			Child(obj, "Label").AddComponent<UILabel>();
	}

	// InventoryItemAddList reads, in child order: the icon (first sprite), labels 0-3, then the
	// two buttons (info, equip), whose own labels are 4 and 5; the equip handler reads its button's
	// label and label 1 of the button's parent.
	static void InvenRow(GameObject obj, string[] strLabels, string strInfo, string strEquip)
	{
		Child(obj, "Icon").AddComponent<UISprite>();
		foreach (string strLabel in strLabels)
			Child(obj, strLabel).AddComponent<UILabel>();
		Button(obj, "InfoButton", strInfo, true);
		Button(obj, "EquipButton", strEquip, true);
	}

	// StoreWeaponItemAddList reads labels 0 (name) and 2 (price), sprites 0 (picture) and 1 (money icon), and one button.
	static void BuyWeaponRow(GameObject obj)
	{
		Child(obj, "Picture").AddComponent<UISprite>();
		Child(obj, "Name").AddComponent<UILabel>();
		Child(obj, "State").AddComponent<UILabel>();
		Child(obj, "Price").AddComponent<UILabel>();
		Child(obj, "MoneyIcon").AddComponent<UISprite>();
		Button(obj, "BuyButton", "OnPressOpenWeaponItem", false);
	}

	/// <summary>
	/// A rank row as RankUserAddList reads it: labels level, name, score, kill, time, rank; the face
	/// is sprite 1 of a list row (after its background) and the first sprite of the fixed
	/// first-place row.
	/// </summary>
	public static void RankRow(GameObject obj, bool bBackground)
	{
		if (bBackground)
			Child(obj, "Background").AddComponent<UISprite>();
		Child(obj, "Face").AddComponent<UISprite>();
		foreach (string strLabel in new[] { "Level", "Name", "Score", "Kill", "Time", "Rank" })
			Child(obj, strLabel).AddComponent<UILabel>();
	}
}
