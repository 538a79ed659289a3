/*
 * Plays the game's sound effects and music through AudioSource components on one GameObject, which
 * the static Instance getter creates the first time it is read. Creating it runs Awake, which
 * loads the item, alarm, day-over and miss-hit clips into instance fields. LoadSound then fills
 * the static monster and weapon clip tables from Resources. Each monster, weapon and swing slot
 * gets its own source, added on first use and cached. The generic play methods go through
 * GetAudioSource and first check the account's sound or music option, returning silently when it
 * is off.
 */
using UnityEngine;


/// <summary>
/// This single component owns every game sound. Clips are loaded once, and each play either reuses
/// a cached or finished AudioSource or adds a new one to this object.
/// </summary>
public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Only the Instance getter sets this. A SoundManager added any other way still runs Awake, but
	/// it is not stored here and does not trigger LoadSound itself.
	/// </summary>
	static SoundManager s_Instance = null;
	private AudioClip m_acItemDrop;
	private AudioClip m_acItemDropWeapon;
	private AudioClip m_acItemPickup;
	private AudioClip m_acItemDestory;
	private AudioClip m_acVehiclesAlarm;
	private AudioClip m_acVehiclesAlarm_chirp;
	private AudioClip m_acDayOver;
	private AudioClip m_acDayOverBG;

	/// <summary>
	/// There are four slots, but LoadDefaultSound fills only indices 0 to 2, and PlayAudioMissHit
	/// skips index 3.
	/// </summary>
	private AudioClip[] m_acMissHit = new AudioClip[4];
	private AudioClip[] m_acResult = new AudioClip[2];

	/// <summary>
	/// This holds the day-over music source, added on the first PlayDayOverBG.
	/// </summary>
	private AudioSource     m_asDayOverBG = null;

	//몬스터 사운드 설정
	static private AudioClip[,] m_acMonsterHowl = new AudioClip[(int)MONSTER_SOUND.e_MAX, 7];
	/// <summary>
	/// The clip tables are static, so every SoundManager shares them, and they are loaded again
	/// each time the getter creates an instance. The first index is the MONSTER_SOUND value cast to
	/// int and the second is the variant. Howl, attack, hit and death have 7, 9, 8 and 9 variants.
	/// </summary>
	static private AudioClip[,] m_acMonsterAttack = new AudioClip[(int)MONSTER_SOUND.e_MAX, 9];
	static private AudioClip[,] m_acMonsterHit = new AudioClip[(int)MONSTER_SOUND.e_MAX, 8];
	static private AudioClip[,] m_acMonsterDeath = new AudioClip[(int)MONSTER_SOUND.e_MAX, 9];
	/// <summary>
	/// These per-instance source tables mirror the clip tables slot for slot, so each (type,
	/// variant) pair holds at most one AudioSource, added on its first play.
	/// </summary>
	private AudioSource[,] m_asMonsterHowl = new AudioSource[(int)MONSTER_SOUND.e_MAX, 7];
	private AudioSource[,] m_asMonsterAttack = new AudioSource[(int)MONSTER_SOUND.e_MAX, 9];
	private AudioSource[,] m_asMonsterHit = new AudioSource[(int)MONSTER_SOUND.e_MAX, 8];
	private AudioSource[,] m_asMonsterDeath = new AudioSource[(int)MONSTER_SOUND.e_MAX, 9];

	//무기 사운드 설정.
	static private AudioClip[] m_acWeaponFire = new AudioClip[7];
	/// <summary>
	/// Indexed by the weapon type passed to the fire and reload methods, 0 to 6. Any other value
	/// throws IndexOutOfRangeException.
	/// </summary>
	static private AudioClip[] m_acWeaponReload = new AudioClip[7];
	/// <summary>
	/// Each weapon type has five sources, taken in turn through m_nFireIndex. Up to five shots of
	/// one type can overlap before a Play lands on a source that may still be sounding and restarts
	/// it.
	/// </summary>
	private AudioSource[,] m_asWeaponFire = new AudioSource[7, 5];
	private AudioSource[] m_asWeaponReload = new AudioSource[7];
	
	static private AudioClip[] m_acSwing = new AudioClip[4];
	private AudioSource[] m_asSwing = new AudioSource[4];
	
	/// <summary>
	/// Shared by every weapon type and cycled from 0 to 4. For example, after a type-2 shot at
	/// index 4 it wraps to 0, so the next shot of any type uses column 0.
	/// </summary>
	private int m_nFireIndex = 0;

	void Awake()
	{
		// This runs when AddComponent adds the component, before the getter stores it. At that
		// point s_Instance is still null unless an earlier instance exists, so the instance the
		// getter creates loads its default clips here.
		if( s_Instance != null )
			return;

		LoadDefaultSound();
	}

	/// <summary>
	/// The identity check stops the destruction of a second SoundManager from clearing the stored
	/// one. When the stored one is destroyed, the next Instance read builds a new GameObject and
	/// loads all clips again.
	/// </summary>
	void OnDestroy()
	{
		if( s_Instance == this )
			s_Instance = null;
	}

	/// <summary>
	/// After this clears the field, any Instance read creates a new GameObject instead of returning
	/// the old one.
	/// </summary>
	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	public static SoundManager Instance
	{
		get
		{
			if( s_Instance == null )
			{
				// LoadSound runs only after this assignment, so the Instance reads inside
				// LoadZombieSound and LoadWeaponSound return this object rather than entering this
				// branch again.
				s_Instance = new GameObject("SoundManager").AddComponent<SoundManager>();

				LoadSound();
			}

			return s_Instance;
		}
	}

	// Load default sound
	void LoadDefaultSound()
	{
		m_acMissHit[0] = LoadAudioClip("Sound/miss_hit1");
		m_acMissHit[1] = LoadAudioClip("Sound/miss_hit2");
		m_acMissHit[2] = LoadAudioClip("Sound/miss_hit3");

		m_acItemDrop = LoadAudioClip("Sound/ingame/itemdrop");
		m_acItemDropWeapon = LoadAudioClip("Sound/ingame/itemdrop_weapon");
		m_acItemPickup = LoadAudioClip("Sound/ingame/itempickup");
		m_acItemDestory = LoadAudioClip("Sound/ingame/itemdestory");
		m_acVehiclesAlarm = LoadAudioClip("Sound/ingame/car_alarm");
		m_acVehiclesAlarm_chirp = LoadAudioClip("Sound/ingame/car_alarm_chirp");
		m_acDayOver = LoadAudioClip("Sound/ingame/churchbell_begin");
		m_acDayOverBG = LoadAudioClip("Sound/ingame/MobRules");
	}

	/// <summary>
	/// Loads the static clip tables. The getter calls it once per new instance, always after
	/// s_Instance is set.
	/// </summary>
	static void LoadSound()
	{
		//좀비 사운드 설정.
		LoadZombieSound();

		//재생무기 사운드 설정.
		LoadWeaponSound();
	}

	/// <summary>
	/// Fills rows 0 to 3 of each monster table, and slots in any other row stay null. Each load
	/// goes through Instance.LoadAudioClip, which uses no instance state.
	/// </summary>
	static void LoadZombieSound()
	{
		m_acMonsterHowl[0,0] = Instance.LoadAudioClip("Sound/zombie/howl/zombie_howl_00");
		m_acMonsterHowl[0,1] = Instance.LoadAudioClip("Sound/zombie/howl/zombie_howl_01");
		m_acMonsterHowl[0,2] = Instance.LoadAudioClip("Sound/zombie/howl/zombie_howl_02");
		m_acMonsterHowl[0,3] = Instance.LoadAudioClip("Sound/zombie/howl/zombie_howl_03");
		m_acMonsterHowl[0,4] = Instance.LoadAudioClip("Sound/zombie/howl/zombie_howl_04");
		m_acMonsterHowl[0,5] = Instance.LoadAudioClip("Sound/zombie/howl/zombie_howl_05");
		m_acMonsterHowl[0,6] = Instance.LoadAudioClip("Sound/zombie/howl/zombie_howl_06");

		m_acMonsterHowl[1,0] = Instance.LoadAudioClip("Sound/zombie/howl/female/zombie_howl_f0");
		m_acMonsterHowl[1,1] = Instance.LoadAudioClip("Sound/zombie/howl/female/zombie_howl_f1");
		m_acMonsterHowl[1,2] = Instance.LoadAudioClip("Sound/zombie/howl/female/zombie_howl_f2");
		m_acMonsterHowl[1,3] = Instance.LoadAudioClip("Sound/zombie/howl/female/zombie_howl_f3");
		m_acMonsterHowl[1,4] = Instance.LoadAudioClip("Sound/zombie/howl/female/zombie_howl_f4");
		m_acMonsterHowl[1,5] = Instance.LoadAudioClip("Sound/zombie/howl/female/zombie_howl_f5");
		m_acMonsterHowl[1,6] = Instance.LoadAudioClip("Sound/zombie/howl/female/zombie_howl_f6");

		m_acMonsterHowl[2,0] = Instance.LoadAudioClip("Sound/zombie/howl/boomer/boomer_howl_00");
		m_acMonsterHowl[2,1] = Instance.LoadAudioClip("Sound/zombie/howl/boomer/boomer_howl_01");
		m_acMonsterHowl[2,2] = Instance.LoadAudioClip("Sound/zombie/howl/boomer/boomer_howl_02");
		m_acMonsterHowl[2,3] = Instance.LoadAudioClip("Sound/zombie/howl/boomer/boomer_howl_03");
		m_acMonsterHowl[2,4] = Instance.LoadAudioClip("Sound/zombie/howl/boomer/boomer_howl_04");
		m_acMonsterHowl[2,5] = Instance.LoadAudioClip("Sound/zombie/howl/boomer/boomer_howl_05");
		m_acMonsterHowl[2,6] = Instance.LoadAudioClip("Sound/zombie/howl/boomer/boomer_howl_06");

		m_acMonsterHowl[3,0] = Instance.LoadAudioClip("Sound/zombie/howl/tank/tank_howl_00");
		m_acMonsterHowl[3,1] = Instance.LoadAudioClip("Sound/zombie/howl/tank/tank_howl_01");
		m_acMonsterHowl[3,2] = Instance.LoadAudioClip("Sound/zombie/howl/tank/tank_howl_02");
		m_acMonsterHowl[3,3] = Instance.LoadAudioClip("Sound/zombie/howl/tank/tank_howl_03");
		m_acMonsterHowl[3,4] = Instance.LoadAudioClip("Sound/zombie/howl/tank/tank_howl_04");
		m_acMonsterHowl[3,5] = Instance.LoadAudioClip("Sound/zombie/howl/tank/tank_howl_05");
		m_acMonsterHowl[3,6] = Instance.LoadAudioClip("Sound/zombie/howl/tank/tank_howl_06");

		m_acMonsterAttack[0,0] = Instance.LoadAudioClip("Sound/zombie/attack/zombie_attack_00");
		m_acMonsterAttack[0,1] = Instance.LoadAudioClip("Sound/zombie/attack/zombie_attack_01");
		m_acMonsterAttack[0,2] = Instance.LoadAudioClip("Sound/zombie/attack/zombie_attack_02");
		m_acMonsterAttack[0,3] = Instance.LoadAudioClip("Sound/zombie/attack/zombie_attack_03");
		m_acMonsterAttack[0,4] = Instance.LoadAudioClip("Sound/zombie/attack/zombie_attack_04");
		m_acMonsterAttack[0,5] = Instance.LoadAudioClip("Sound/zombie/attack/zombie_attack_05");
		m_acMonsterAttack[0,6] = Instance.LoadAudioClip("Sound/zombie/attack/zombie_attack_06");
		m_acMonsterAttack[0,7] = Instance.LoadAudioClip("Sound/zombie/attack/zombie_attack_07");
		m_acMonsterAttack[0,8] = Instance.LoadAudioClip("Sound/zombie/attack/zombie_attack_08");

		m_acMonsterAttack[1,0] = Instance.LoadAudioClip("Sound/zombie/attack/female/zombie_attack_f0");
		m_acMonsterAttack[1,1] = Instance.LoadAudioClip("Sound/zombie/attack/female/zombie_attack_f1");
		m_acMonsterAttack[1,2] = Instance.LoadAudioClip("Sound/zombie/attack/female/zombie_attack_f2");
		m_acMonsterAttack[1,3] = Instance.LoadAudioClip("Sound/zombie/attack/female/zombie_attack_f3");
		m_acMonsterAttack[1,4] = Instance.LoadAudioClip("Sound/zombie/attack/female/zombie_attack_f4");
		m_acMonsterAttack[1,5] = Instance.LoadAudioClip("Sound/zombie/attack/female/zombie_attack_f5");
		m_acMonsterAttack[1,6] = Instance.LoadAudioClip("Sound/zombie/attack/female/zombie_attack_f6");
		m_acMonsterAttack[1,7] = Instance.LoadAudioClip("Sound/zombie/attack/female/zombie_attack_f7");
		m_acMonsterAttack[1,8] = Instance.LoadAudioClip("Sound/zombie/attack/female/zombie_attack_f8");

		// Several columns load the same path; for example, [2,1] to [2,3] all get
		// boomer_attack_01. Each column still has its own source in m_asMonsterAttack, so repeats
		// of one clip can overlap.
		m_acMonsterAttack[2,0] = Instance.LoadAudioClip("Sound/zombie/attack/boomer/boomer_attack_00");
		m_acMonsterAttack[2,1] = Instance.LoadAudioClip("Sound/zombie/attack/boomer/boomer_attack_01");
		m_acMonsterAttack[2,2] = Instance.LoadAudioClip("Sound/zombie/attack/boomer/boomer_attack_01");
		m_acMonsterAttack[2,3] = Instance.LoadAudioClip("Sound/zombie/attack/boomer/boomer_attack_01");
		m_acMonsterAttack[2,4] = Instance.LoadAudioClip("Sound/zombie/attack/boomer/boomer_attack_02");
		m_acMonsterAttack[2,5] = Instance.LoadAudioClip("Sound/zombie/attack/boomer/boomer_attack_02");
		m_acMonsterAttack[2,6] = Instance.LoadAudioClip("Sound/zombie/attack/boomer/boomer_attack_02");
		m_acMonsterAttack[2,7] = Instance.LoadAudioClip("Sound/zombie/attack/boomer/boomer_attack_03");
		m_acMonsterAttack[2,8] = Instance.LoadAudioClip("Sound/zombie/attack/boomer/boomer_attack_03");

		m_acMonsterAttack[3,0] = Instance.LoadAudioClip("Sound/zombie/attack/tank/tank_attack_00");
		m_acMonsterAttack[3,1] = Instance.LoadAudioClip("Sound/zombie/attack/tank/tank_attack_00");
		m_acMonsterAttack[3,2] = Instance.LoadAudioClip("Sound/zombie/attack/tank/tank_attack_01");
		m_acMonsterAttack[3,3] = Instance.LoadAudioClip("Sound/zombie/attack/tank/tank_attack_01");
		m_acMonsterAttack[3,4] = Instance.LoadAudioClip("Sound/zombie/attack/tank/tank_attack_02");
		m_acMonsterAttack[3,5] = Instance.LoadAudioClip("Sound/zombie/attack/tank/tank_attack_02");
		m_acMonsterAttack[3,6] = Instance.LoadAudioClip("Sound/zombie/attack/tank/tank_attack_03");
		m_acMonsterAttack[3,7] = Instance.LoadAudioClip("Sound/zombie/attack/tank/tank_attack_03");
		m_acMonsterAttack[3,8] = Instance.LoadAudioClip("Sound/zombie/attack/tank/tank_attack_04");

		//몬스터 사망 사운드.
		m_acMonsterDeath[0,0] = Instance.LoadAudioClip("Sound/zombie/death/zombie_death00");
		m_acMonsterDeath[0,1] = Instance.LoadAudioClip("Sound/zombie/death/zombie_death01");
		m_acMonsterDeath[0,2] = Instance.LoadAudioClip("Sound/zombie/death/zombie_death02");
		m_acMonsterDeath[0,3] = Instance.LoadAudioClip("Sound/zombie/death/zombie_death03");
		m_acMonsterDeath[0,4] = Instance.LoadAudioClip("Sound/zombie/death/zombie_death04");
		m_acMonsterDeath[0,5] = Instance.LoadAudioClip("Sound/zombie/death/zombie_death05");
		m_acMonsterDeath[0,6] = Instance.LoadAudioClip("Sound/zombie/death/zombie_death06");
		m_acMonsterDeath[0,7] = Instance.LoadAudioClip("Sound/zombie/death/zombie_death07");
		m_acMonsterDeath[0,8] = Instance.LoadAudioClip("Sound/zombie/death/zombie_death08");

		// Row 1 loads the same death paths as row 0, so both rows get the same clips but keep
		// separate sources.
		m_acMonsterDeath[1,0] = Instance.LoadAudioClip("Sound/zombie/death/zombie_death00");
		m_acMonsterDeath[1,1] = Instance.LoadAudioClip("Sound/zombie/death/zombie_death01");
		m_acMonsterDeath[1,2] = Instance.LoadAudioClip("Sound/zombie/death/zombie_death02");
		m_acMonsterDeath[1,3] = Instance.LoadAudioClip("Sound/zombie/death/zombie_death03");
		m_acMonsterDeath[1,4] = Instance.LoadAudioClip("Sound/zombie/death/zombie_death04");
		m_acMonsterDeath[1,5] = Instance.LoadAudioClip("Sound/zombie/death/zombie_death05");
		m_acMonsterDeath[1,6] = Instance.LoadAudioClip("Sound/zombie/death/zombie_death06");
		m_acMonsterDeath[1,7] = Instance.LoadAudioClip("Sound/zombie/death/zombie_death07");
		m_acMonsterDeath[1,8] = Instance.LoadAudioClip("Sound/zombie/death/zombie_death08");


		m_acMonsterDeath[2,0] = Instance.LoadAudioClip("Sound/zombie/death/boomer/boomer_death00");
		m_acMonsterDeath[2,1] = Instance.LoadAudioClip("Sound/zombie/death/boomer/boomer_death00");
		m_acMonsterDeath[2,2] = Instance.LoadAudioClip("Sound/zombie/death/boomer/boomer_death00");
		m_acMonsterDeath[2,3] = Instance.LoadAudioClip("Sound/zombie/death/boomer/boomer_death01");
		m_acMonsterDeath[2,4] = Instance.LoadAudioClip("Sound/zombie/death/boomer/boomer_death01");
		m_acMonsterDeath[2,5] = Instance.LoadAudioClip("Sound/zombie/death/boomer/boomer_death01");
		m_acMonsterDeath[2,6] = Instance.LoadAudioClip("Sound/zombie/death/boomer/boomer_death02");
		m_acMonsterDeath[2,7] = Instance.LoadAudioClip("Sound/zombie/death/boomer/boomer_death02");
		m_acMonsterDeath[2,8] = Instance.LoadAudioClip("Sound/zombie/death/boomer/boomer_death02");

		m_acMonsterDeath[3,0] = Instance.LoadAudioClip("Sound/zombie/death/tank/tank_death00");
		m_acMonsterDeath[3,1] = Instance.LoadAudioClip("Sound/zombie/death/tank/tank_death00");
		m_acMonsterDeath[3,2] = Instance.LoadAudioClip("Sound/zombie/death/tank/tank_death00");
		m_acMonsterDeath[3,3] = Instance.LoadAudioClip("Sound/zombie/death/tank/tank_death01");
		m_acMonsterDeath[3,4] = Instance.LoadAudioClip("Sound/zombie/death/tank/tank_death01");
		m_acMonsterDeath[3,5] = Instance.LoadAudioClip("Sound/zombie/death/tank/tank_death01");
		m_acMonsterDeath[3,6] = Instance.LoadAudioClip("Sound/zombie/death/tank/tank_death02");
		m_acMonsterDeath[3,7] = Instance.LoadAudioClip("Sound/zombie/death/tank/tank_death02");
		m_acMonsterDeath[3,8] = Instance.LoadAudioClip("Sound/zombie/death/tank/tank_death02");

		//몬스터 피격 사운드.
		m_acMonsterHit[0,0] = Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit00"); 
		m_acMonsterHit[0,1] = Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit01"); 
		m_acMonsterHit[0,2] = Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit02"); 
		m_acMonsterHit[0,3] = Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit03"); 
		m_acMonsterHit[0,4] = Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit04"); 
		m_acMonsterHit[0,5] = Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit05"); 
		m_acMonsterHit[0,6] = Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit06"); 
		m_acMonsterHit[0,7] = Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit07"); 

		// Row 1 reuses row 0's hit paths, in the same way as the death rows.
		m_acMonsterHit[1,0] = Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit00"); 
		m_acMonsterHit[1,1] = Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit01"); 
		m_acMonsterHit[1,2] = Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit02"); 
		m_acMonsterHit[1,3] = Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit03"); 
		m_acMonsterHit[1,4] = Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit04"); 
		m_acMonsterHit[1,5] = Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit05"); 
		m_acMonsterHit[1,6] = Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit06"); 
		m_acMonsterHit[1,7] = Instance.LoadAudioClip("Sound/zombie/hit/zombie_hit07"); 

		m_acMonsterHit[2,0] = Instance.LoadAudioClip("Sound/zombie/hit/boomer/boomer_hit00");
		m_acMonsterHit[2,1] = Instance.LoadAudioClip("Sound/zombie/hit/boomer/boomer_hit00");
		m_acMonsterHit[2,2] = Instance.LoadAudioClip("Sound/zombie/hit/boomer/boomer_hit01");
		m_acMonsterHit[2,3] = Instance.LoadAudioClip("Sound/zombie/hit/boomer/boomer_hit01");
		m_acMonsterHit[2,4] = Instance.LoadAudioClip("Sound/zombie/hit/boomer/boomer_hit02");
		m_acMonsterHit[2,5] = Instance.LoadAudioClip("Sound/zombie/hit/boomer/boomer_hit02");
		m_acMonsterHit[2,6] = Instance.LoadAudioClip("Sound/zombie/hit/boomer/boomer_hit03");
		m_acMonsterHit[2,7] = Instance.LoadAudioClip("Sound/zombie/hit/boomer/boomer_hit03");

		m_acMonsterHit[3,0] = Instance.LoadAudioClip("Sound/zombie/hit/tank/tank_hit00");
		m_acMonsterHit[3,1] = Instance.LoadAudioClip("Sound/zombie/hit/tank/tank_hit00");
		m_acMonsterHit[3,2] = Instance.LoadAudioClip("Sound/zombie/hit/tank/tank_hit01");
		m_acMonsterHit[3,3] = Instance.LoadAudioClip("Sound/zombie/hit/tank/tank_hit01");
		m_acMonsterHit[3,4] = Instance.LoadAudioClip("Sound/zombie/hit/tank/tank_hit02");
		m_acMonsterHit[3,5] = Instance.LoadAudioClip("Sound/zombie/hit/tank/tank_hit02");
		m_acMonsterHit[3,6] = Instance.LoadAudioClip("Sound/zombie/hit/tank/tank_hit03");
		m_acMonsterHit[3,7] = Instance.LoadAudioClip("Sound/zombie/hit/tank/tank_hit03");
	}

	static void LoadWeaponSound()
	{
		//재생무기 발사 사운드.
		m_acWeaponFire[0] = Instance.LoadAudioClip("Sound/weapon/shot_pistol");
		m_acWeaponFire[1] = Instance.LoadAudioClip("Sound/weapon/shot_shotgun");
		m_acWeaponFire[2] = Instance.LoadAudioClip("Sound/weapon/shot_AK");
		m_acWeaponFire[3] = Instance.LoadAudioClip("Sound/weapon/shot_M4");
		m_acWeaponFire[4] = Instance.LoadAudioClip("Sound/weapon/shot_uzi");
		m_acWeaponFire[5] = Instance.LoadAudioClip("Sound/weapon/shot_rifle");
		// Indices 5 and 6 load the same fire clip.
		m_acWeaponFire[6] = Instance.LoadAudioClip("Sound/weapon/shot_rifle");

		//재생무기 재장전 사운드.
		m_acWeaponReload[0] = Instance.LoadAudioClip("Sound/weapon/reload_pistol");
		m_acWeaponReload[1] = Instance.LoadAudioClip("Sound/weapon/reload_shotgun"); 
		// Indices 2 to 6 share one reload clip.
		m_acWeaponReload[2] = Instance.LoadAudioClip("Sound/weapon/reload_Rifle");
		m_acWeaponReload[3] = Instance.LoadAudioClip("Sound/weapon/reload_Rifle");
		m_acWeaponReload[4] = Instance.LoadAudioClip("Sound/weapon/reload_Rifle"); 
		m_acWeaponReload[5] = Instance.LoadAudioClip("Sound/weapon/reload_Rifle");
		m_acWeaponReload[6] = Instance.LoadAudioClip("Sound/weapon/reload_Rifle");

		//근접무기 공격 사운드.
		  m_acSwing[0] = Instance.LoadAudioClip("Sound/weapon/punch_swing_1");
		  m_acSwing[1] = Instance.LoadAudioClip("Sound/weapon/punch_swing_2");
		  m_acSwing[2] = Instance.LoadAudioClip("Sound/weapon/punch_swing_3");
		  m_acSwing[3] = Instance.LoadAudioClip("Sound/weapon/punch_swing_4");
	}

	/// <summary>
	/// The ! test is Unity's object check, which is true for a null or destroyed source, so a
	/// source destroyed elsewhere is added again here. nIndex must be 0 to 6 or the array access
	/// throws. This path does not check any account option.
	/// </summary>
	public void PlayZombieHowlSound(MONSTER_SOUND eType, int nIndex)
	{
		if( !m_asMonsterHowl[(int)eType, nIndex] )
		{
			m_asMonsterHowl[(int)eType, nIndex] = this.gameObject.AddComponent<AudioSource>();
			m_asMonsterHowl[(int)eType, nIndex].loop = false;
			m_asMonsterHowl[(int)eType, nIndex].playOnAwake = false;
			m_asMonsterHowl[(int)eType, nIndex].clip = m_acMonsterHowl[(int)eType, nIndex];
			m_asMonsterHowl[(int)eType, nIndex].spatialBlend = 0.5f;
		}
		
		// Calling Play on a source that is already playing restarts it, so rapid repeats of one
		// slot cut each other off.
		m_asMonsterHowl[(int)eType, nIndex].Play();
	}

	/// <summary>
	/// Follows the same lazy-source pattern as the howl method, with nIndex from 0 to 8.
	/// </summary>
	public void PlayZombieAttackSound(MONSTER_SOUND eType, int nIndex)
	{
		if( !m_asMonsterAttack[(int)eType, nIndex] )
		{
			m_asMonsterAttack[(int)eType, nIndex] = this.gameObject.AddComponent<AudioSource>();
			m_asMonsterAttack[(int)eType, nIndex].loop = false;
			m_asMonsterAttack[(int)eType, nIndex].playOnAwake = false;
			m_asMonsterAttack[(int)eType, nIndex].clip = m_acMonsterAttack[(int)eType, nIndex];
			m_asMonsterAttack[(int)eType, nIndex].spatialBlend = 0.5f;
		}
		
		m_asMonsterAttack[(int)eType, nIndex].Play();
	}

	/// <summary>
	/// nIndex ranges from 0 to 8 here.
	/// </summary>
	public void PlayZombieDeathSound(MONSTER_SOUND eType, int nIndex)
	{
		if( !m_asMonsterDeath[(int)eType, nIndex] )
		{
			m_asMonsterDeath[(int)eType, nIndex] = this.gameObject.AddComponent<AudioSource>();
			m_asMonsterDeath[(int)eType, nIndex].loop = false;
			m_asMonsterDeath[(int)eType, nIndex].playOnAwake = false;
			m_asMonsterDeath[(int)eType, nIndex].clip = m_acMonsterDeath[(int)eType, nIndex];
			m_asMonsterDeath[(int)eType, nIndex].spatialBlend = 0.5f;
		}
		
		m_asMonsterDeath[(int)eType, nIndex].Play();
	}

	/// <summary>
	/// nIndex ranges from 0 to 7 here.
	/// </summary>
	public void PlayZombieHitSound(MONSTER_SOUND eType, int nIndex)
	{
		if( !m_asMonsterHit[(int)eType, nIndex] )
		{
			m_asMonsterHit[(int)eType, nIndex] = this.gameObject.AddComponent<AudioSource>();
			m_asMonsterHit[(int)eType, nIndex].loop = false;
			m_asMonsterHit[(int)eType, nIndex].playOnAwake = false;
			m_asMonsterHit[(int)eType, nIndex].clip = m_acMonsterHit[(int)eType, nIndex];
			m_asMonsterHit[(int)eType, nIndex].spatialBlend = 0.5f;
		}
		
		m_asMonsterHit[(int)eType, nIndex].Play();
	}

	/// <summary>
	/// nType selects the row and the clip, and the shared m_nFireIndex selects the column. For
	/// example, the first shot after start-up with nType 3 plays m_acWeaponFire[3] on source [3,0].
	/// </summary>
	public void PlayWeaponFireSound(int nType)
	{
		if( !m_asWeaponFire[nType, m_nFireIndex] )
		{
			m_asWeaponFire[nType, m_nFireIndex] = this.gameObject.AddComponent<AudioSource>();
			m_asWeaponFire[nType, m_nFireIndex].loop = false;
			m_asWeaponFire[nType, m_nFireIndex].playOnAwake = false;
			m_asWeaponFire[nType, m_nFireIndex].clip = m_acWeaponFire[nType];
			m_asWeaponFire[nType, m_nFireIndex].spatialBlend = 0.5f;
		}
		
		m_asWeaponFire[nType, m_nFireIndex].Play();
		
		m_nFireIndex++;
		if( m_nFireIndex >= 5 )
		{
			m_nFireIndex = 0;
		}
	}

	/// <summary>
	/// There is one source per weapon type, so a second reload of the same type restarts the first.
	/// </summary>
	public void PlayWeaponReloadSound(int nType)
	{
		if( !m_asWeaponReload[nType] )
		{
			m_asWeaponReload[nType] = this.gameObject.AddComponent<AudioSource>();
			m_asWeaponReload[nType].loop = false;
			m_asWeaponReload[nType].playOnAwake = false;
			m_asWeaponReload[nType].clip = m_acWeaponReload[nType];
			m_asWeaponReload[nType].spatialBlend = 0.5f;
		}
		
		m_asWeaponReload[nType].Play();
	}

	/// <summary>
	/// nType, from 0 to 3, selects both the clip and its cached source.
	/// </summary>
	public void PlayWeaponSwingSound(int nType)
	{
		if( !m_asSwing[nType] )
		{
			m_asSwing[nType] = this.gameObject.AddComponent<AudioSource>();
			m_asSwing[nType].loop = false;
			m_asSwing[nType].playOnAwake = false;
			m_asSwing[nType].clip = m_acSwing[nType];
			m_asSwing[nType].spatialBlend = 0.5f;
		}
		
		m_asSwing[nType].Play();
	}

	public void StopSound(AudioClip ac)
	{
		// Every source on this object that holds ac is stopped.
		foreach( AudioSource audioSource in this.gameObject.GetComponents<AudioSource>() )
		{
			// The scan covers the cached monster and weapon sources and the music sources too.
			// PlayAudioClipBGM adds a fresh source on every call, and this method is how its music
			// is stopped.
			if( audioSource.clip == ac )
				audioSource.Stop();
		}
	}

	/// <summary>
	/// A source that has finished playing ac is played again; only when none has is a new one added.
	/// </summary>
	AudioSource GetAudioSource(AudioClip ac)
	{
		// The scan includes the cached monster, weapon and day-over sources, so an idle one
		// holding ac can be returned and reconfigured by the caller.
		foreach( AudioSource audioSource in this.gameObject.GetComponents<AudioSource>() )
		{
			if( audioSource.clip == ac && !audioSource.isPlaying )
				return audioSource;
		}

		// When every source holding ac is busy, a new one is added. This code adds sources but
		// does not remove them, so overlapping plays raise the component count.
		return this.gameObject.AddComponent<AudioSource>();
	}

	// Play default sound
	void PlayDefaultSound(AudioClip ac, bool bLoop = false)
	{
		// Returns silently when the account's sound option is off.
		// DataManager.Instance.GetAccount() has to return an account here.
		if(!DataManager.Instance.GetAccount().m_bSoundOption)
			return;

		AudioSource audioSource = GetAudioSource(ac);
		// Volume is not set, so a reused source keeps whatever volume an earlier call gave it.
		audioSource.loop = bLoop;
		audioSource.playOnAwake = false;
		audioSource.clip = ac;
		audioSource.spatialBlend = 0.5f;
		audioSource.Play();
	}

	// Play Alarm sound
	public void PlayAlarmSound(bool bLongAlarm = false, bool bLoop = false)
	{
        if (!DataManager.Instance.GetAccount().m_bSoundOption)
			return;

		// The default call plays the short chirp, and bLongAlarm selects the full alarm.
		if(!bLongAlarm)
			PlayDefaultSound(m_acVehiclesAlarm_chirp, bLoop);
		else
			PlayDefaultSound(m_acVehiclesAlarm, bLoop);
	}

	/// <summary>
	/// Goes through PlayDefaultSound and so follows the sound option, while PlayDayOverBG follows
	/// the music option.
	/// </summary>
	public void PlayDayOverSound()
	{
        PlayDefaultSound(m_acDayOver);
	}

	public void PlayDayOverBG()
	{
		// This path is controlled by the music option, not the sound option.
		if(!DataManager.Instance.GetAccount().m_bMusicOption)
			return;

		// One looping source is kept in m_asDayOverBG, so StopDayOverBG reaches it.
		if( m_asDayOverBG == null )
			m_asDayOverBG = this.gameObject.AddComponent<AudioSource>();
		// The settings are applied again on every call, so a second call restarts the music from
		// the beginning on the same source.
		m_asDayOverBG.loop = true;
		m_asDayOverBG.playOnAwake = false;
		m_asDayOverBG.clip = m_acDayOverBG;
		m_asDayOverBG.spatialBlend = 0.5f;
		m_asDayOverBG.Play();
	}

	
	public void StopDayOverBG()
	{
		// Before the first PlayDayOverBG the field is null, and this does nothing.
		if( m_asDayOverBG != null )
			m_asDayOverBG.Stop();
	}
	
	// Play Result sound
	public void PlayResultSound(bool bSuccess)
	{
		if(bSuccess)
			PlayDefaultSound(m_acResult[0]);
		else
			PlayDefaultSound(m_acResult[1]);
	}

	public void PlayAudioMissHit()
	{
		// Random.Range with int arguments excludes its upper bound, so nIndex is 0 to 3. A roll of
		// 3 falls through and plays nothing, so about one call in four is silent.
		int nIndex = Random.Range(0, 4);
		if(nIndex <= 2)
			PlayDefaultSound(m_acMissHit[nIndex]);
	}

	public void PlayAudioItemDrop()
	{
		PlayDefaultSound(m_acItemDrop);
	}

	public void PlayAudioItemDropWeapon()
	{
		PlayDefaultSound(m_acItemDropWeapon);
	}

	public void PlayAudioItemPickup()
	{
		PlayDefaultSound(m_acItemPickup);
	}

	public void PlayAudioItemDestroy()
	{
		PlayDefaultSound(m_acItemDestory);
	}

	public AudioClip LoadAudioClip(string strAudio)
	{
		// Resources.Load returns null for a missing path, and the as cast gives null for an asset
		// that is not a clip, so callers can receive null.
		return Resources.Load(strAudio, typeof(AudioClip)) as AudioClip;
	}

	// Play background music
	public void PlayAudioClipBGM(AudioClip acSound, float fVolume)
	{
		// Each call adds a new looping source and never reuses one, so two calls play two copies
		// at once. StopSound with the same clip stops all of them.
		if(!DataManager.Instance.GetAccount().m_bMusicOption)
			return;

		AudioSource audioSource = this.gameObject.AddComponent<AudioSource>();
		
		audioSource.loop = true;
		audioSource.playOnAwake = false;
		audioSource.clip = acSound;
		audioSource.spatialBlend = 0.5f;
		audioSource.volume = fVolume;
		audioSource.Play();
	}

	// Play sound
	public void PlayAudioClip(AudioClip acSound, bool bLoop = false)
	{
		// Works like PlayDefaultSound but is public. Volume is left as the reused source had it.
		if(!DataManager.Instance.GetAccount().m_bSoundOption)
			return;

		AudioSource audioSource = GetAudioSource(acSound);

		audioSource.loop = bLoop;
		audioSource.playOnAwake = false;
		audioSource.clip = acSound;
		audioSource.spatialBlend = 0.5f;
		audioSource.Play();
	}

	/// <summary>
	/// Argument order separates this overload from the next: (clip, volume, loop) here and (clip,
	/// loop, volume) below. Both set the volume.
	/// </summary>
	public void PlayAudioClip(AudioClip acSound, float fVolume, bool bLoop = false)
	{
		if(!DataManager.Instance.GetAccount().m_bSoundOption)
			return;

		AudioSource audioSource = GetAudioSource(acSound);

		audioSource.loop = bLoop;
		audioSource.playOnAwake = false;
		audioSource.clip = acSound;
		audioSource.spatialBlend = 0.5f;
		audioSource.volume = fVolume;
		audioSource.Play();
	}

	public void PlayAudioClip(AudioClip acSound, bool bLoop, float fVolume)
	{
		if(!DataManager.Instance.GetAccount().m_bSoundOption)
			return;

		AudioSource audioSource = GetAudioSource(acSound);

		audioSource.loop = bLoop;
		audioSource.playOnAwake = false;
		audioSource.clip = acSound;
		audioSource.spatialBlend = 0.5f;
		audioSource.volume = fVolume;
		audioSource.Play();
	}

	/// <summary>
	/// fPanLevel goes straight to spatialBlend, where 0 is fully 2D and 1 fully 3D; every other
	/// path uses 0.5. bAwake only has an effect if the component is enabled again later, because
	/// Play is called right away.
	/// </summary>
	public void PlayAudioClip(AudioClip acSound, bool bLoop, bool bAwake, float fPanLevel, float fVolume)
	{
		if(!DataManager.Instance.GetAccount().m_bSoundOption)
			return;
		
		AudioSource audioSource = GetAudioSource(acSound);
		
		audioSource.loop = bLoop;
		audioSource.playOnAwake = bAwake;
		audioSource.clip = acSound;
		audioSource.spatialBlend = fPanLevel;
		audioSource.volume = fVolume;
		audioSource.Play();
	}
}
