/*
 * Drives one player character. On Start it finds the character model and seven weapon models among
 * its children and loads hit and death sounds chosen by the object's layer. It then derives max
 * HP, endurance and speed from the account's selected slot and level, mounts the main camera for
 * first-person play when that state is active, and, if the main camera carries a GameControl,
 * selects that weapon with its model hidden. Other scripts then switch weapons, play animations on
 * two Animator layers, and read or adjust HP and endurance. Touching an Enemy runs SetDamage,
 * which can kill the player, while touching an Exit sets the flag read by IsCollExit. Target
 * helpers gather live Enemy objects into one shared list sorted nearest first, and two of the
 * auto-aim methods use it to turn the player toward a target.
 */
using UnityEngine;

/// <summary>
/// Start must run before any public method that touches the animator or weapon models, since those
/// references are only filled there.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Child that holds the Animator; UpdateFixedLocalPosition resets its local position to zero
    /// every frame.
    /// </summary>
    GameObject m_objCharacter;
    /// <summary>
    /// Shared parent joint of all weapon models; SetWeapon moves it to the per-weapon offset taken
    /// from m_wtTransform.
    /// </summary>
    GameObject m_objWeaponRootJnt;
    GameObject m_objWeaponPistol;
    GameObject m_objWeaponShougun;
    GameObject m_objWeaponM4;
    GameObject m_objWeaponAK47;
    GameObject m_objWeaponUZI;
    GameObject m_objWeaponRifle;
    GameObject m_objWeaponSniper;

    protected Collider m_Collider;
    protected Animator m_Animator;
    protected Rigidbody m_Rigibody;

    /// <summary>
    /// Supplies the per-weapon local position and Euler rotation applied to the weapon root joint.
    /// </summary>
    WeaponTransform m_wtTransform = new WeaponTransform();

    /// <summary>
    /// Seconds GetZombie has accumulated since its last rescan of enemies; a rescan happens once
    /// this passes 0.5.
    /// </summary>
    float m_fZombieFindTime = 0f;
    /// <summary>
    /// Gate for GetZombie and the auto-lock updates: while false they return null or do nothing.
    /// </summary>
    bool m_bUsedWeapon = false;
    /// <summary>
    /// Whether the selected weapon's model is shown, as last passed to SetWeapon.
    /// </summary>
    bool m_bEnableWeapon = false;
    /// <summary>
    /// Changes only when SetWeapon receives one of the seven handled types; decides which clips the
    /// weapon animation methods play.
    /// </summary>
    WEAPON_TYPE m_eSelectWeapon;

    /// <summary>
    /// Live enemies sorted nearest first. GetZombie and GetZombieFireButton share it, so a rebuild
    /// by either one is what the other returns.
    /// </summary>
    System.Collections.Generic.List<GameObject> m_lstTargetZombies = new System.Collections.Generic.List<GameObject>();

    /// <summary>
    /// Set in Start to the selected slot plus 1001 and used as the key into player data.
    /// </summary>
    int m_nID = 0;
    int m_nSelectSlot = 0;
    /// <summary>
    /// Account player level; each stat formula in Start scales by (level - 1), so level 1 yields
    /// the base stat unchanged.
    /// </summary>
    int m_nLevel = 0;

    float m_fMaxHP;
    float m_fHP;

    float m_fMaxEndurance;
    float m_fEndurance;

    float m_fSpeed;

    /// <summary>
    /// Set once by SetDamage; nothing in this class clears it, so every later SetDamage call
    /// returns immediately.
    /// </summary>
    bool m_bDead = false;
    /// <summary>
    /// Set on the first contact with an Exit-tagged object and exposed by IsCollExit; nothing here
    /// resets it.
    /// </summary>
    bool m_bOnClearTag = false;

    GameObject m_objEnemy = null;
    float m_fTempEmenyDist;

    /// <summary>
    /// Four clips each, filled by LoadSound according to the object's layer; for layers other than
    /// 21 to 24 they stay null.
    /// </summary>
    AudioClip[] m_acPlayerHit = new AudioClip[4];
    AudioClip[] m_acPlayerDeath = new AudioClip[4];

    // Use this for initialization
    void Start()
    {
        // Sounds depend only on the layer, not on the child lookups below.
        LoadSound();

        // Each name must exist among the active children, since the results are used later without
        // null checks.
        m_objCharacter = GetChildObject("SimpleMilitary_Characters");

        m_objWeaponRootJnt = GetChildObject("Weapons_Root_jnt");

        m_objWeaponPistol = GetChildObject("Weapon_Pistol");
        m_objWeaponShougun = GetChildObject("Weapon_Shotgun");
        m_objWeaponM4 = GetChildObject("Weapon_AssultRifle02");
        m_objWeaponAK47 = GetChildObject("Weapon_AssultRifle01");
        m_objWeaponUZI = GetChildObject("Weapon_SubMachineGun");
        m_objWeaponRifle = GetChildObject("Weapon_Rifle");
        m_objWeaponSniper = GetChildObject("Weapon_SniperRifle");

        m_Collider = GetComponent<CapsuleCollider>();
        m_Rigibody = GetComponent<Rigidbody>();

        // The Animator lives on the character child, not on this object, so every animation call
        // goes through this reference.
        m_Animator = m_objCharacter.GetComponent<Animator>();
        m_Animator.Play("Idle");

        m_nSelectSlot = DataManager.Instance.GetAccount().m_nCharSelectSlot;
        // Slot 0 gives ID 1001 and slot 3 gives 1004.
        m_nID = m_nSelectSlot + 1001;
        m_nLevel = DataManager.Instance.GetAccount().GetPlayer().GetLevel();

        // Max HP is base + base × (0.15 + 0.01 × level) × (level − 1). For a base of 100 at level
        // 5 that is 100 + 100 × 0.20 × 4 = 180; at level 1 the second term is zero.
        m_fMaxHP = (DataManager.Instance.GetPlayerData().GetHP(m_nID) + DataManager.Instance.GetPlayerData().GetHP(m_nID) * (0.15f + (m_nLevel * 0.01f)) * (m_nLevel - 1));
        m_fHP = m_fMaxHP;

        // Endurance grows by 10% of base per level above 1: a base of 50 at level 5 gives 50 + 50
        // × 0.1 × 4 = 70, which also becomes the maximum.
        m_fEndurance = (DataManager.Instance.GetPlayerData().GetEndurance(m_nID)
                        + DataManager.Instance.GetPlayerData().GetEndurance(m_nID) * 0.1f * (m_nLevel - 1));
        m_fMaxEndurance = m_fEndurance;

        // Speed grows by 1.5% of base per level, and the sum is then scaled by 0.01: a base of 300
        // at level 5 gives (300 + 18) × 0.01 = 3.18.
        m_fSpeed = (DataManager.Instance.GetPlayerData().GetSpeed(m_nID)
                    + DataManager.Instance.GetPlayerData().GetSpeed(m_nID) * 0.015f * (m_nLevel - 1)) * 0.01f;

        if (DataManager.Instance.m_nGameState == (int)GAME_STATE.e_FPS)
        {
            // The rotation is copied before parenting so the camera faces the player's forward
            // once attached and turns with the player afterwards.
            Camera.main.transform.rotation = transform.rotation;
            Camera.main.transform.parent = gameObject.transform;

            // Eye height depends on the slot number (1 to 4); any other slot leaves the camera's
            // local position as it was after parenting.
            int nCharNo = DataManager.Instance.GetAccount().m_nCharSelectSlot + 1;
            if (nCharNo == 1)
            {
                Camera.main.transform.localPosition = new Vector3(0, 1.8f, 0.5f);
            }
            else if(nCharNo == 2)
            {
                Camera.main.transform.localPosition = new Vector3(0, 1.7f, 0.5f);
            }
            else if (nCharNo == 3)
            {
                Camera.main.transform.localPosition = new Vector3(0, 2.4f, 0.6f);
            }
            else if (nCharNo == 4)
            {
                Camera.main.transform.localPosition = new Vector3(0, 2.4f, 0.6f);
            }

            Camera.main.nearClipPlane = 0.3f;
            Camera.main.farClipPlane = 250f;
            Camera.main.nearClipPlane = 0.01f;
            Camera.main.fieldOfView = 72f;
        }

        // Requires an object named Main Camera in the scene; the weapon is applied only when that
        // object carries a GameControl.
        GameControl control = GameObject.Find("Main Camera").GetComponent<GameControl>();
        if (control)
        {
            // Passing false still records the weapon type and positions the root joint, but keeps
            // the model hidden.
            SetWeapon(control.m_eWeaponType, false);
        }
    }

    /// <summary>
    /// Picks the clip folder by layer: 22 uses girl, 21 man, 23 boy1 and 24 boy2.
    /// </summary>
    void LoadSound()
    {
        if (gameObject.layer == 22)
        {
            m_acPlayerHit[0] = SoundManager.Instance.LoadAudioClip("Sound/player/girl/girl_hit_00");
            m_acPlayerHit[1] = SoundManager.Instance.LoadAudioClip("Sound/player/girl/girl_hit_01");
            m_acPlayerHit[2] = SoundManager.Instance.LoadAudioClip("Sound/player/girl/girl_hit_02");
            m_acPlayerHit[3] = SoundManager.Instance.LoadAudioClip("Sound/player/girl/girl_hit_03");

            m_acPlayerDeath[0] = SoundManager.Instance.LoadAudioClip("Sound/player/girl/girl_death_00");
            m_acPlayerDeath[1] = SoundManager.Instance.LoadAudioClip("Sound/player/girl/girl_death_01");
            m_acPlayerDeath[2] = SoundManager.Instance.LoadAudioClip("Sound/player/girl/girl_death_02");
            m_acPlayerDeath[3] = SoundManager.Instance.LoadAudioClip("Sound/player/girl/girl_death_03");
        }
        else if (gameObject.layer == 21)
        {
            m_acPlayerHit[0] = SoundManager.Instance.LoadAudioClip("Sound/player/man/man_hit_00");
            m_acPlayerHit[1] = SoundManager.Instance.LoadAudioClip("Sound/player/man/man_hit_01");
            m_acPlayerHit[2] = SoundManager.Instance.LoadAudioClip("Sound/player/man/man_hit_02");
            m_acPlayerHit[3] = SoundManager.Instance.LoadAudioClip("Sound/player/man/man_hit_03");

            m_acPlayerDeath[0] = SoundManager.Instance.LoadAudioClip("Sound/player/man/man_death_00");
            m_acPlayerDeath[1] = SoundManager.Instance.LoadAudioClip("Sound/player/man/man_death_01");
            m_acPlayerDeath[2] = SoundManager.Instance.LoadAudioClip("Sound/player/man/man_death_02");
            m_acPlayerDeath[3] = SoundManager.Instance.LoadAudioClip("Sound/player/man/man_death_03");
        }
        else if (gameObject.layer == 23)
        {
            m_acPlayerHit[0] = SoundManager.Instance.LoadAudioClip("Sound/player/boy1/boy1_hit_00");
            m_acPlayerHit[1] = SoundManager.Instance.LoadAudioClip("Sound/player/boy1/boy1_hit_01");
            m_acPlayerHit[2] = SoundManager.Instance.LoadAudioClip("Sound/player/boy1/boy1_hit_02");
            m_acPlayerHit[3] = SoundManager.Instance.LoadAudioClip("Sound/player/boy1/boy1_hit_03");

            m_acPlayerDeath[0] = SoundManager.Instance.LoadAudioClip("Sound/player/boy1/boy1_death_00");
            m_acPlayerDeath[1] = SoundManager.Instance.LoadAudioClip("Sound/player/boy1/boy1_death_01");
            m_acPlayerDeath[2] = SoundManager.Instance.LoadAudioClip("Sound/player/boy1/boy1_death_02");
            m_acPlayerDeath[3] = SoundManager.Instance.LoadAudioClip("Sound/player/boy1/boy1_death_03");
        }
        else if (gameObject.layer == 24)
        {
            m_acPlayerHit[0] = SoundManager.Instance.LoadAudioClip("Sound/player/boy2/boy2_hit_00");
            m_acPlayerHit[1] = SoundManager.Instance.LoadAudioClip("Sound/player/boy2/boy2_hit_01");
            m_acPlayerHit[2] = SoundManager.Instance.LoadAudioClip("Sound/player/boy2/boy2_hit_02");
            m_acPlayerHit[3] = SoundManager.Instance.LoadAudioClip("Sound/player/boy2/boy2_hit_03");

            m_acPlayerDeath[0] = SoundManager.Instance.LoadAudioClip("Sound/player/boy2/boy2_death_00");
            m_acPlayerDeath[1] = SoundManager.Instance.LoadAudioClip("Sound/player/boy2/boy2_death_01");
            m_acPlayerDeath[2] = SoundManager.Instance.LoadAudioClip("Sound/player/boy2/boy2_death_02");
            m_acPlayerDeath[3] = SoundManager.Instance.LoadAudioClip("Sound/player/boy2/boy2_death_03");
        }
    }

    // Update is called once per frame
    void Update()
    {
        UpdateHP();
        UpdateFixedLocalPosition();
    }

    /// <summary>
    /// Turns toward the nearest live enemy from GetZombie, but only while a weapon is in use and
    /// Joystick0 is untouched, so manual steering takes priority over auto-aim.
    /// </summary>
    void UpdateAutoLockEnemy()
    {
        if (!m_bUsedWeapon)
            return;

        if (TouchControlsKit.TCKInput.GetTouchPhase("Joystick0") == TouchControlsKit.TCKTouchPhase.NoTouch)
        {
            GameObject targetZombie = GetZombie();
            if (targetZombie)
            {
                Vector3 vTargetPos = targetZombie.transform.position;
                // Flattening the target to the player's height makes LookAt rotate only around the
                // vertical axis: a zombie at y 1.5 with the player at y 0 is treated as if at y 0,
                // so the player never tilts.
                vTargetPos.y = transform.position.y;
                transform.LookAt(vTargetPos);
            }
        }
    }

    /// <summary>
    /// Makes the same turn as UpdateAutoLockEnemy, but without the weapon gate and with an
    /// immediate rescan through GetZombieFireButton instead of the cached half-second result.
    /// </summary>
    public void AutoLockFireButton()
    {
        if (TouchControlsKit.TCKInput.GetTouchPhase("Joystick0") == TouchControlsKit.TCKTouchPhase.NoTouch)
        {
            GameObject targetZombie = GetZombieFireButton();
            if (targetZombie)
            {
                Vector3 vTargetPos = targetZombie.transform.position;
                vTargetPos.y = transform.position.y;
                transform.LookAt(vTargetPos);
            }
        }
    }

    /// <summary>
    /// Faces the first Enemy-tagged collider within a 15-unit sphere, in the order the physics
    /// query returns them, so it may not be the nearest one.
    /// </summary>
    void UpdateAutoLock()
    {
        if (!m_bUsedWeapon)
            return;

        if (TouchControlsKit.TCKInput.GetTouchPhase("Joystick0") == TouchControlsKit.TCKTouchPhase.NoTouch)
        {
            Collider[] colls = Physics.OverlapSphere(transform.position, 15f);
            for (int nIndex = 0; nIndex < colls.Length; ++nIndex)
            {
                if (colls[nIndex].tag == "Enemy")
                {
                    Vector3 vTargetPos = colls[nIndex].gameObject.transform.position;
                    vTargetPos.y = transform.position.y;
                    transform.LookAt(vTargetPos);
                    break;
                }
            }
        }
    }

    void UpdateHP()
    {
    }

    /// <summary>
    /// Forces the character model back to the root's origin each frame, so any offset it picks up
    /// during a frame does not build up.
    /// </summary>
    void UpdateFixedLocalPosition()
    {
        m_objCharacter.transform.localPosition = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// Called from OnCollisionEnter with the touching enemy. HP drops only when that enemy reports
    /// IsAttack, but the death check runs either way.
    /// </summary>
    void SetDamage(ZombieManager objMonster)
    {
        if (m_bDead)
            return;

        // No damage is taken while the game is in its edit or ending state.
        if (DataManager.Instance.m_nGameState == (int)GAME_STATE.e_EDIT
            || DataManager.Instance.m_nGameState == (int)GAME_STATE.e_ENDING)
            return;

        if (objMonster.IsAttack())
        {
            // The blood effect spawns 1.8 units above the player's origin.
            GameObject objPrefabs = Instantiate(Resources.Load("Effect/CFXM3_Hit_Misc_Blood_Gravity")) as GameObject;
            Vector3 vPos = new Vector3(transform.position.x, transform.position.y + 1.8f, transform.position.z);
            objPrefabs.transform.position = vPos;

            // Damage comes from monster data for the current day, doubled for boomers and tripled
            // for tanks. The attack flag then picks a share: 0 takes a quarter, 1 the full amount,
            // 2 half, and any other value nothing. Example: base 10, tank, flag 0 gives 30 / 4 =
            // 7.5.
            float fAttack = DataManager.Instance.GetMonsterData().GetAttack(DataManager.Instance.m_nDay);
            if (objMonster.m_eClass == MONSTER_CLASS.e_BOOMER)
                fAttack *= 2f;
            else if (objMonster.m_eClass == MONSTER_CLASS.e_TANK)
                fAttack *= 3f;

            int nFlag = objMonster.GetAttackFlag();
            if (nFlag == 0)
                m_fHP -= fAttack / 4f;
            else if (nFlag == 1)
                m_fHP -= fAttack;
            else if (nFlag == 2)
                m_fHP -= fAttack / 2f;

            if (m_fHP > 0f)
            {
                // A range of 0 to 11 against four clips means a hit sound plays only for 0 to 3,
                // roughly one hit in three.
                int nSoundIndex = Random.Range(0, 12);
                if (nSoundIndex < m_acPlayerHit.Length)
                    SoundManager.Instance.PlayAudioClip(m_acPlayerHit[nSoundIndex]);
            }
        }

        // Runs even when no attack landed, so HP already at zero or below (for example after
        // SetHP) kills the player on the next enemy contact.
        if (m_fHP <= 0f)
        {
            m_bDead = true;
            // Making the body kinematic stops physics from pushing the body around while the death
            // animation plays.
            m_Rigibody.isKinematic = true;

            if (Random.Range(0, 2) == 0)
            {
                m_Animator.CrossFade("Death_01", 0.5f);
            }
            else
            {
                m_Animator.CrossFade("Death_02", 0.5f);

            }
            // Integer Random.Range excludes the upper bound, so the index is 0 to 3 and always
            // within the array.
            int nSoundIndex = Random.Range(0, m_acPlayerDeath.Length);
            if(nSoundIndex < m_acPlayerDeath.Length)
                SoundManager.Instance.PlayAudioClip(m_acPlayerDeath[nSoundIndex]);
        }
    }

    public float GetSpeed()
    {
        return m_fSpeed;
    }

    /// <summary>
    /// Returns HP as a fraction of the maximum: 45 of 180 gives 0.25. SetHP does not clamp, so the
    /// result can fall outside 0 to 1.
    /// </summary>
    public float GetHP()
    {
        return m_fHP / m_fMaxHP;
    }

    public float GetCurrentHP()
    {
        return m_fHP;
    }

    public float GetMaxHP()
    {
        return m_fMaxHP;
    }

    public void SetHP(float fHP)
    {
        m_fHP = fHP;
    }

    /// <summary>
    /// Caps at max HP but not at zero: 170 + 30 with a max of 180 gives 180, while a negative
    /// argument can push HP below zero without marking death.
    /// </summary>
    public void AddHP(float fHP)
    {
        m_fHP += fHP;
        if (m_fHP > m_fMaxHP)
            m_fHP = m_fMaxHP;
    }

    /// <summary>
    /// Fraction of maximum endurance: 35 of 70 gives 0.5.
    /// </summary>
    public float GetEndurance()
    {
        return m_fEndurance / m_fMaxEndurance;
    }

    public float GetCurrentEndurance()
    {
        return m_fEndurance;
    }

    public float GetMaxEndurance()
    {
        return m_fMaxEndurance;
    }

    public void SetEndurance(float fEndurance)
    {
        m_fEndurance = fEndurance;
    }

    /// <summary>
    /// Caps at the maximum: 60 + 20 with a max of 70 leaves 70.
    /// </summary>
    public void AddEndurance(float fEndurance)
    {
        m_fEndurance += fEndurance;
        if (m_fEndurance > m_fMaxEndurance)
            m_fEndurance = m_fMaxEndurance;
    }

    /// <summary>
    /// Floors at zero: 10 − 25 leaves 0, not −15.
    /// </summary>
    public void RemoveEndurance(float fEndurance)
    {
        m_fEndurance -= fEndurance;
        if (m_fEndurance < 0f)
            m_fEndurance = 0f;
    }

    public bool IsDead()
    {
        return m_bDead;
    }

    public void AnimationPlay(string strName)
    {
        m_Animator.Play(strName);
    }

    public void AnimationPlayFade(string strName)
    {
        m_Animator.CrossFade(strName, 0.5f);
    }

    /// <summary>
    /// Plays the clip on the base layer and on layer 1 together, so both layers switch at once.
    /// </summary>
    public void AnimationPlay2L(string strName)
    {
        m_Animator.Play(strName);
        m_Animator.Play(strName, 1);
    }

    /// <summary>
    /// Same as AnimationPlay2L, but both layers blend over 0.5 seconds instead of cutting.
    /// </summary>
    public void AnimationPlayFade2L(string strName)
    {
        m_Animator.CrossFade(strName, 0.5f);
        m_Animator.CrossFade(strName, 0.5f, 1);
    }

    public void AnimationStop()
    {
        m_Animator.Stop();
    }

    public void AnimationStopPlayback()
    {
        m_Animator.StopPlayback();
    }
    
    public void IdleAniPlay()
    {
        m_Animator.Play("Idle");
        m_Animator.Play("Idle", 1);
    }

    public void WalkAniPlay()
    {
        m_Animator.Play("Walk 0");
        m_Animator.Play("Walk 0", 1);
    }

    /// <summary>
    /// With bMove false, both layers play the selected weapon's shoot clip. With bMove true, the
    /// base layer walks and only layer 1 shoots. A weapon type outside the seven handled leaves
    /// that layer unchanged.
    /// </summary>
    public void WeaponAniPlay(bool bMove = false)
    {
        if (!bMove)
        {
            if (m_eSelectWeapon == WEAPON_TYPE.e_PISTOL)
                m_Animator.Play("Handgun_Shoot");
            else if (m_eSelectWeapon == WEAPON_TYPE.e_SHOTGUN)
                m_Animator.Play("Shotgun_Shoot");
            else if (m_eSelectWeapon == WEAPON_TYPE.e_M4)
                m_Animator.Play("M4_Auto_FullAuto_Shoot");
            else if (m_eSelectWeapon == WEAPON_TYPE.e_AK47)
                m_Animator.Play("AK47_Auto_FullAuto_Shoot");
            else if (m_eSelectWeapon == WEAPON_TYPE.e_UZI)
                m_Animator.Play("UZI_FullAuto_Shoot");
            else if (m_eSelectWeapon == WEAPON_TYPE.e_RIPLE)
                m_Animator.Play("Rifle_Shoot_Reload");
            else if (m_eSelectWeapon == WEAPON_TYPE.e_SNIPER)
                m_Animator.Play("SniperRifle_Shoot_Reload");

            if (m_eSelectWeapon == WEAPON_TYPE.e_PISTOL)
                m_Animator.Play("Handgun_Shoot", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_SHOTGUN)
                m_Animator.Play("Shotgun_Shoot", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_M4)
                m_Animator.Play("M4_Auto_FullAuto_Shoot", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_AK47)
                m_Animator.Play("AK47_Auto_FullAuto_Shoot", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_UZI)
                m_Animator.Play("UZI_FullAuto_Shoot", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_RIPLE)
                m_Animator.Play("Rifle_Shoot_Reload", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_SNIPER)
                m_Animator.Play("SniperRifle_Shoot_Reload", 1);
        }
        else if (bMove)
        {
            m_Animator.Play("Walk 0");

            if (m_eSelectWeapon == WEAPON_TYPE.e_PISTOL)
                m_Animator.Play("Handgun_Shoot", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_SHOTGUN)
                m_Animator.Play("Shotgun_Shoot", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_M4)
                m_Animator.Play("M4_Auto_FullAuto_Shoot", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_AK47)
                m_Animator.Play("AK47_Auto_FullAuto_Shoot", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_UZI)
                m_Animator.Play("UZI_FullAuto_Shoot", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_RIPLE)
                m_Animator.Play("Rifle_Shoot_Reload", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_SNIPER)
                m_Animator.Play("SniperRifle_Shoot_Reload", 1);
        }
    }

    /// <summary>
    /// Uses the same layering as WeaponAniPlay with reload clips; the sniper reuses the rifle
    /// reload clip on both layers.
    /// </summary>
    public void WeaponAniReloadPlay(bool bMove = false)
    {
        if (!bMove)
        {
            if (m_eSelectWeapon == WEAPON_TYPE.e_PISTOL)
                m_Animator.Play("Handgun_Reload");
            else if (m_eSelectWeapon == WEAPON_TYPE.e_SHOTGUN)
                m_Animator.Play("Shotgun_Reload");
            else if (m_eSelectWeapon == WEAPON_TYPE.e_M4)
                m_Animator.Play("M4_Auto_Reload");
            else if (m_eSelectWeapon == WEAPON_TYPE.e_AK47)
                m_Animator.Play("AK47_Auto_Reload");
            else if (m_eSelectWeapon == WEAPON_TYPE.e_UZI)
                m_Animator.Play("UZI_Reload");
            else if (m_eSelectWeapon == WEAPON_TYPE.e_RIPLE)
                m_Animator.Play("Rifle_Reload");
            else if (m_eSelectWeapon == WEAPON_TYPE.e_SNIPER)
                m_Animator.Play("Rifle_Reload");

            if (m_eSelectWeapon == WEAPON_TYPE.e_PISTOL)
                m_Animator.Play("Handgun_Reload", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_SHOTGUN)
                m_Animator.Play("Shotgun_Reload", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_M4)
                m_Animator.Play("M4_Auto_Reload", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_AK47)
                m_Animator.Play("AK47_Auto_Reload", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_UZI)
                m_Animator.Play("UZI_Reload", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_RIPLE)
                m_Animator.Play("Rifle_Reload", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_SNIPER)
                m_Animator.Play("Rifle_Reload", 1);
        }
        else if (bMove)
        {
            m_Animator.Play("Walk 0");

            if (m_eSelectWeapon == WEAPON_TYPE.e_PISTOL)
                m_Animator.Play("Handgun_Reload", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_SHOTGUN)
                m_Animator.Play("Shotgun_Reload", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_M4)
                m_Animator.Play("M4_Auto_Reload", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_AK47)
                m_Animator.Play("AK47_Auto_Reload", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_UZI)
                m_Animator.Play("UZI_Reload", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_RIPLE)
                m_Animator.Play("Rifle_Reload", 1);
            else if (m_eSelectWeapon == WEAPON_TYPE.e_SNIPER)
                m_Animator.Play("Rifle_Reload", 1);
        }
    }

    /// <summary>
    /// The base layer walks when bMove is true; the punch always plays on layer 1.
    /// </summary>
    public void PunchAniPlay(bool bMove = false)
    {
        if (!bMove)
        {
            m_Animator.Play("Punch");
            m_Animator.Play("Punch", 1);
        }
        else if (bMove)
        {
            m_Animator.Play("Walk 0");
            m_Animator.Play("Punch", 1);
        }
    }

    public void GrenadeAniPlay(bool bMove = false)
    {
        if (!bMove)
        {
            m_Animator.Play("GrenadeThrow");
            m_Animator.Play("GrenadeThrow", 1);
        }
        else if (bMove)
        {
            m_Animator.Play("Walk 0");
            m_Animator.Play("GrenadeThrow", 1);
        }
    }

    /// <summary>
    /// Searches this object and its active descendants (the default GetComponentsInChildren call
    /// skips inactive ones) and returns the first exact name match in hierarchy order, or null.
    /// </summary>
    public GameObject GetChildObject(string strName)
    {
        Transform[] transforms = gameObject.GetComponentsInChildren<Transform>();
        for (int nIndex = 0; nIndex < transforms.Length; ++nIndex)
        {
            if (transforms[nIndex].name == strName)
            {
                return transforms[nIndex].gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Rescans at most every half second by adding up Time.deltaTime across calls, so the timer
    /// advances only while it is called. Between rescans it returns the cached nearest entry, even
    /// if that enemy has since moved or died.
    /// </summary>
    public GameObject GetZombie()
    {
        if (!m_bUsedWeapon)
            return null;

        m_fZombieFindTime += Time.deltaTime;
        if (m_fZombieFindTime > 0.5f)
        {
            if (m_lstTargetZombies.Count > 0)
            {
                m_lstTargetZombies.Clear();
                m_lstTargetZombies = new System.Collections.Generic.List<GameObject>();
            }

            GameObject[] zombies = GameObject.FindGameObjectsWithTag("Enemy");
            for (int nCount = 0; nCount < zombies.Length; ++nCount)
            {
                GameObject zombie = zombies[nCount];
                // Every Enemy-tagged object must carry a ZombieManager, since its IsDead result is
                // read without a null check; dead enemies are left out.
                if (zombie.tag == "Enemy" && zombie.GetComponent<ZombieManager>().IsDead() == false)
                {
                    m_lstTargetZombies.Add(zombie.gameObject);
                }
            }

            // Sorted once per rescan, so index 0 is the nearest enemy as of that moment.
            SortZombieByDistance();
            
            m_fZombieFindTime = 0.0f;
        }

        if (m_lstTargetZombies.Count <= 0)
            return null;

        return m_lstTargetZombies[0];
    }

    /// <summary>
    /// Unthrottled form of GetZombie's rescan with no weapon check; it rewrites the shared list but
    /// leaves GetZombie's timer alone.
    /// </summary>
    public GameObject GetZombieFireButton()
    {
        if (m_lstTargetZombies.Count > 0)
        {
            m_lstTargetZombies.Clear();
            m_lstTargetZombies = new System.Collections.Generic.List<GameObject>();
        }

        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int nCount = 0; nCount < zombies.Length; ++nCount)
        {
            GameObject zombie = zombies[nCount];
            if (zombie.tag == "Enemy" && zombie.GetComponent<ZombieManager>().IsDead() == false)
            {
                m_lstTargetZombies.Add(zombie.gameObject);
            }
        }

        SortZombieByDistance();

        if (m_lstTargetZombies.Count <= 0)
            return null;

        return m_lstTargetZombies[0];
    }

    void SortZombieByDistance()
    {
        // Sorts by ascending distance from the player: enemies at 7, 3 and 12 units end up ordered
        // 3, 7, 12.
        m_lstTargetZombies.Sort(delegate (GameObject obj1, GameObject obj2)
        {
            return Vector3.Distance(obj1.transform.position, transform.position).CompareTo(
                Vector3.Distance(obj2.transform.position, transform.position));
        });
    }

    /// <summary>
    /// Hides all seven models first, so at most one is visible. For a handled type it then moves
    /// the shared root joint to that weapon's offset and shows the model only if bEnable is true.
    /// An unhandled type leaves every model hidden and keeps the previous m_eSelectWeapon.
    /// </summary>
    public void SetWeapon(WEAPON_TYPE eWeapon, bool bEnable)
    {
        m_bEnableWeapon = bEnable;

        m_objWeaponPistol.SetActive(false);
        m_objWeaponShougun.SetActive(false);
        m_objWeaponM4.SetActive(false);
        m_objWeaponAK47.SetActive(false);
        m_objWeaponUZI.SetActive(false);
        m_objWeaponRifle.SetActive(false);
        m_objWeaponSniper.SetActive(false);

        if (eWeapon == WEAPON_TYPE.e_PISTOL)
        {
            m_objWeaponRootJnt.transform.localPosition = m_wtTransform.PistolPos;
            // Stored rotations are Euler angles in degrees, converted here to a quaternion.
            m_objWeaponRootJnt.transform.localRotation = Quaternion.Euler(m_wtTransform.PistolRot.x, m_wtTransform.PistolRot.y, m_wtTransform.PistolRot.z);
            m_objWeaponPistol.SetActive(bEnable);
            m_eSelectWeapon = eWeapon;
        }
        else if (eWeapon == WEAPON_TYPE.e_SHOTGUN)
        {
            m_objWeaponRootJnt.transform.localPosition = m_wtTransform.ShotgunPos;
            m_objWeaponRootJnt.transform.localRotation = Quaternion.Euler(m_wtTransform.ShotgunRot.x, m_wtTransform.ShotgunRot.y, m_wtTransform.ShotgunRot.z);
            m_objWeaponShougun.SetActive(bEnable);
            m_eSelectWeapon = eWeapon;
        }
        else if (eWeapon == WEAPON_TYPE.e_M4)
        {
            m_objWeaponRootJnt.transform.localPosition = m_wtTransform.M4Pos;
            m_objWeaponRootJnt.transform.localRotation = Quaternion.Euler(m_wtTransform.M4Rot.x, m_wtTransform.M4Rot.y, m_wtTransform.M4Rot.z);
            m_objWeaponM4.SetActive(bEnable);
            m_eSelectWeapon = eWeapon;
        }
        else if (eWeapon == WEAPON_TYPE.e_AK47)
        {
            m_objWeaponRootJnt.transform.localPosition = m_wtTransform.AK47Pos;
            m_objWeaponRootJnt.transform.localRotation = Quaternion.Euler(m_wtTransform.AK47Rot.x, m_wtTransform.AK47Rot.y, m_wtTransform.AK47Rot.z);
            m_objWeaponAK47.SetActive(bEnable);
            m_eSelectWeapon = eWeapon;
        }
        else if (eWeapon == WEAPON_TYPE.e_UZI)
        {
            m_objWeaponRootJnt.transform.localPosition = m_wtTransform.UZIPos;
            m_objWeaponRootJnt.transform.localRotation = Quaternion.Euler(m_wtTransform.UZIRot.x, m_wtTransform.UZIRot.y, m_wtTransform.UZIRot.z);
            m_objWeaponUZI.SetActive(bEnable);
            m_eSelectWeapon = eWeapon;
        }
        else if (eWeapon == WEAPON_TYPE.e_RIPLE)
        {
            m_objWeaponRootJnt.transform.localPosition = m_wtTransform.RiflePos;
            m_objWeaponRootJnt.transform.localRotation = Quaternion.Euler(m_wtTransform.RifleRot.x, m_wtTransform.RifleRot.y, m_wtTransform.RifleRot.z);
            m_objWeaponRifle.SetActive(bEnable);
            m_eSelectWeapon = eWeapon;
        }
        else if (eWeapon == WEAPON_TYPE.e_SNIPER)
        {
            m_objWeaponRootJnt.transform.localPosition = m_wtTransform.SniperPos;
            m_objWeaponRootJnt.transform.localRotation = Quaternion.Euler(m_wtTransform.SniperRot.x, m_wtTransform.SniperRot.y, m_wtTransform.SniperRot.z);
            m_objWeaponSniper.SetActive(bEnable);
            m_eSelectWeapon = eWeapon;
        }
    }

    public bool IsWeaponEnable()
    {
        return m_bEnableWeapon;
    }

    public WEAPON_TYPE GetSelectedWeapon()
    {
        return m_eSelectWeapon;
    }

    public void SetUsedWeapon(bool bUsed)
    {
        m_bUsedWeapon = bUsed;
    }

    public bool GetUsedWeapon()
    {
        return m_bUsedWeapon;
    }

    public bool IsCollExit()
    {
        return m_bOnClearTag;
    }

    /// <summary>
    /// Fires once when contact begins, so staying pressed against an enemy does not deal repeated
    /// damage through this path.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            SetDamage(col.gameObject.GetComponent<ZombieManager>());
        }
        else if (col.gameObject.tag == "Exit")
        {
            m_bOnClearTag = true;
        }
    }

    public int GetCharacterID()
    {
        return m_nID;
    }
}
