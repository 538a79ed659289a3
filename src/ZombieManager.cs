/*
 * Drives one zombie from spawn to removal. Start picks the zombie's sound set and move type, rolls
 * a speed bonus from the current day, sets HP in story mode, and then applies any event modifiers
 * that were flagged before it ran. Each frame, Update runs a fixed sequence: distance culling,
 * then chasing or the grenade lure or collision recovery, then a three-phase lunge attack, the HP
 * bar overlay, the death timer and the poison timer. The three damage entry points lower HP and
 * update the shared DataManager counters, and on a kill they start a death animation; UpdateDead
 * then spawns smoke and a random drop and destroys the object. Collision and trigger callbacks
 * start attacks, eating or a back-off-and-turn move.
 */
using UnityEngine;

/// <summary>
/// 좀비 컨트롤 매니저.
/// </summary>
public class ZombieManager : MonoBehaviour
{
    // 설정 변수.
    public MONSTER_CLASS        m_eClass = MONSTER_CLASS.e_NORMAL;  //좀비 클래스 타입.
    /// <summary>
    /// Lower bound of the random percentage in SetDamage, which rolls Random.Range(rate, 101). With
    /// the default 100 the roll is always 100, so every hit deals the player's full attack value.
    /// </summary>
    private int                 m_nDamageRate = 100;                //좀비 데미지 계수.

    // 컨트롤 변수.
    private GameObject          m_objPlayer;                        //플레이어 오브젝트.
    /// <summary>
    /// Cached the first time a grenade is in use. Unity reports a destroyed object as false, so the
    /// lookup repeats once that grenade is gone.
    /// </summary>
    private GameObject          m_objGrenade;                       //수류탄 오브젝트.
    /// <summary>
    /// Capsule collider fetched in Start. It is switched off while the zombie is culled, dead or
    /// eating.
    /// </summary>
    private Collider            m_Collider;
    protected Rigidbody         m_Rigibody;
    private float               m_fPlayerDistanceX;                 //플레이어와의 거리X.
    private float               m_fPlayerDistanceZ;                 //플레이어와의 거리Z.   
    /// <summary>
    /// Accumulates time while no player object is found, so the tag lookup is retried every 0.5
    /// seconds instead of every frame.
    /// </summary>
    private float               m_fPlayerDelayLoad;                 //플레이어 인지 지연 시간.
    /// <summary>
    /// Set by contact with any collider other than the player, a bullet or a grenade. While it is
    /// true, UpdateMove runs the one-second back-off-and-turn routine instead of chasing.
    /// </summary>
    private bool                m_bCollision;                       //충돌 했는지 여부.
    private float               m_fCollisionTime;                   //충돌 후 대기 시간.
    /// <summary>
    /// Time since the last howl check. The threshold it is compared with is 2 plus a random delay
    /// for normal zombies and 1 plus a random delay for the others.
    /// </summary>
    private float               m_fHowlSoundTime = 1.5f;            //좀비 울부짖기 사운드 시간.
    /// <summary>
    /// Extra howl delay. For normal zombies it comes from integer division and is either 0 or 1;
    /// for other classes it is a float from 0 to 1.
    /// </summary>
    private float               m_fHowlSoundRandTime;               //사운드 숨겨주기 용 랜덤 시간.
    /// <summary>
    /// Degrees turned per frame during collision recovery, also multiplied by 5 to give the
    /// back-step speed. Start re-rolls it to between 0.4 and 0.5.
    /// </summary>
    private float               m_fColRotateSpeed = 0.5f;           //좀비 충돌시 회전 값(높을수록 빠르게 회전).

    /// <summary>
    /// True from a live-player hit until phase 2 of UpdateAttack ends. While it is true, UpdateMove
    /// does nothing, and the Rigidbody stays kinematic.
    /// </summary>
    private bool                m_bAttack;                          //좀비 공격 체크.
    /// <summary>
    /// True once the move animation has started, so the animation is not restarted every frame. It
    /// is cleared when the player leaves detection range or an attack begins.
    /// </summary>
    private bool                m_bMove;                            //공격에 의한 좀비 밀림 체크.
    /// <summary>
    /// Set once on contact with a dead player. Nothing in this class clears it, so from then on the
    /// zombie stays in place eating.
    /// </summary>
    private bool                m_bEating;                          //좀비 먹기 체크.
    private float               m_fAttackTime;                      //좀비 공격모션 시간.
    private float               m_fAttackAngle;                     //좀비 공격모션 각도.
    /// <summary>
    /// Attack phase: 0 tilts back, 1 lunges forward, 2 recovers. OnCollisionEnter resets it to 0
    /// when an attack starts.
    /// </summary>
    private int                 m_nAttackFlag;                      //좀비 공격모션 방법.
    /// <summary>
    /// Rolled in Start: walk 50%, run 30%, zombie run 20%. Event modifiers force zombie run.
    /// </summary>
    private MONSTER_MOVE_TYPE   m_eMoveType;                        //좀비 이동 타입.
    /// <summary>
    /// Bonus added to the base chase speed of 1 unit per second, or to 5 while the zombie is drawn
    /// to a grenade.
    /// </summary>
    private float               m_fAddMoveSpeed;                    //좀비 랜덤 속도 추가.
    private Transform           m_trsHPCube;                        //좀비 HP바 위치 오브젝트.
    private GameObject          m_objHPBar;                         //좀비 HP바 오브젝트.
    private UISlider            m_sldHPBar;                         //좀비 슬라이더 오브젝트.
    /// <summary>
    /// Seconds left to show the HP bar. Each hit sets it to 2.5, and it is also written straight to
    /// the slider's alpha as it counts down to 0.
    /// </summary>
    private float               m_fHPViewCount;                     //좀비 HP 보이기 카운트.
    private GameObject          m_objDamage;                        //좀비 데미지 표시 오브젝트.
    private MonsterDamageView   m_mstDamage;                        //좀비 데미지 표시 클래스.

    /// <summary>
    /// Set on each accepted SetDamage call and cleared 0.1 seconds later in UpdateHP. Until then,
    /// further SetDamage calls are ignored.
    /// </summary>
    private bool                m_bNoPieceDamage;                   //데미지 중복 체크.
    private float               m_fNoPieceDamageCount;              //데미지 중복 카운트.

    /// <summary>
    /// The three event flags must be set before Start runs, because Start applies their HP and
    /// speed modifiers. UpdateMove also reads them to widen the detection radius.
    /// </summary>
    private bool                m_bAlarmEvent;                      //경보 이벤트 초기화 체크.
    private bool                m_bDayOverEvent;                    //날수 초과 이벤트 초기화 체크.
    private bool                m_bNightEvent;                      //밤 이벤트 체크.

    private float               m_fMaxHP;                           //좀비 최대 체력.
    private float               m_fHP;                              //좀비 체력.

    private bool                m_bDead;                            //좀비 사망 체크.
    private float               m_fDeadTime;                        //좀비 사망 시간.
    /// <summary>
    /// 0 or 1. It selects Death_01 or Death_02 and the matching offset for the smoke puff in
    /// UpdateDead.
    /// </summary>
    private int                 m_nDeadMotion;                      //좀비 사망 모션 결정.
    protected Animator          m_Animator;
    /// <summary>
    /// Name of the last animation requested through AnimationPlay or AnimationPlayFade. The tank's
    /// jump logic compares against it.
    /// </summary>
    private string              m_strAniName;                       //현재 애니메이션 이름(강제시 Quaternion 에러 나와서 새로 만듬).
    /// <summary>
    /// Time since the last animation request. It is reset by both play helpers and advanced only
    /// while the tank is in Jump.
    /// </summary>
    private float               m_fAniPlayTime;                     //애니메이션 체크 시간.

    /// <summary>
    /// Set when a boomer spits poison, which blocks further spits. Only SetPoison clears it;
    /// UpdatePoison leaves it set.
    /// </summary>
    private bool                m_bPoison;                          //독 공격 적용 받음.
    private bool                m_bPoisonEnd;                       //독 공격 마무리.
    /// <summary>
    /// Counts up to 3 seconds after a spit, then stops and sets m_bPoisonEnd.
    /// </summary>
    private float               m_fPoisonTime;                      //독 공격 시간.

    private AudioClip           m_acMonsterEat;                     //몬스터 먹기 소리.

    /// <summary>
    /// Accumulator for the once-per-second culling check in UpdatePerfomance.
    /// </summary>
    private float               m_fCheckTime;
    /// <summary>
    /// Last distance measured by UpdateMove, either to the player or to the grenade while one is
    /// drawing the zombie. UpdatePerfomance reads it, so it goes stale whenever UpdateMove returns
    /// early.
    /// </summary>
    private float               m_fPlayerDistance;                  //플레이어와의 거리.

    private MONSTER_SOUND       m_eMonsterSoundType;                //좀비 사운드 타입.

    // Use this for initialization
    void Start()
    {
        // Runs first because it depends only on the class and layer set on the prefab. Later steps
        // do not touch the sound type.
        LoadSound();

        // Global live-zombie counter. This class only ever increments it.
        DataManager.Instance.m_nZombieCount++;

        // Child transform whose screen position anchors the HP bar and damage popup in UpdateHP.
        m_trsHPCube = transform.FindChild("HUD_Pos_Cube");
        // The HP bar and damage popup are separate scene objects, not children of the zombie, so
        // OnDestroy must destroy them explicitly.
        m_objHPBar = GameObject.Instantiate(Resources.Load("UI/InGame/NGUI_Slider_HP_Bar")) as GameObject;
        m_sldHPBar = m_objHPBar.GetComponent<UISlider>();
        m_sldHPBar.enabled = false;
        // m_fHPViewCount is still 0 here, so the bar starts fully transparent as well as disabled.
        m_sldHPBar.alpha = m_fHPViewCount;
        m_objDamage = GameObject.Instantiate(Resources.Load("UI/InGame/NGUI_Monster_Damage")) as GameObject;
        m_mstDamage = m_objDamage.GetComponent<MonsterDamageView>();

        m_Collider = GetComponent<CapsuleCollider>();
        m_Rigibody = GetComponent<Rigidbody>();
        m_Animator = GetComponent<Animator>();

        // The player may not exist yet; UpdateMove retries the lookup every 0.5 seconds while it
        // is missing.
        m_objPlayer = GameObject.FindGameObjectWithTag("Player");

        // Random.Range(0, 15) returns an int from 0 to 14, and integer division by 10 gives 0 for
        // rolls 0–9 and 1 for rolls 10–14.
        m_fHowlSoundRandTime = Random.Range(0, 15) / 10;

        AnimationPlayFade("Zombie_Idle");

        // A roll of 0–4 gives walk, 5–7 gives run and 8–9 gives zombie run. The last else-if
        // always holds when it is reached.
        int nRandMove = Random.Range(0, 10);
        if (nRandMove < 5)
        {
            m_eMoveType = MONSTER_MOVE_TYPE.e_WALK;
        }
        else if (nRandMove < 8)
        {
            m_eMoveType = MONSTER_MOVE_TYPE.e_RUN;
        }
        else if (nRandMove >= 8)
        {
            m_eMoveType = MONSTER_MOVE_TYPE.e_ZOMBIE_RUN;
        }

        if (m_eClass == MONSTER_CLASS.e_NORMAL)
        {
            // The divisor shrinks as days pass, so the bonus grows. On day 1 it is 94/7 = 13, so a
            // walker gets 0–1.15 and a runner 1.15–1.92. On day 20 it is 75/7 = 10, so a walker
            // gets 0–1.5. It reaches 1 on day 88.
            int nSpeed = (95 - DataManager.Instance.m_nDay) / 7;
            if (m_eMoveType == MONSTER_MOVE_TYPE.e_WALK)
            {
                m_fAddMoveSpeed = Random.Range(0.0f, 15.0f) / nSpeed;
            }
            else if (m_eMoveType == MONSTER_MOVE_TYPE.e_RUN)
            {
                m_fAddMoveSpeed = Random.Range(15.0f, 25.0f) / nSpeed;
            }
            else if (m_eMoveType == MONSTER_MOVE_TYPE.e_ZOMBIE_RUN)
            {
                m_fAddMoveSpeed = Random.Range(25.0f ,35.0f) / nSpeed;
            }
        }
        else if (m_eClass == MONSTER_CLASS.e_BOOMER)
        {
            int nSpeed = (95 - DataManager.Instance.m_nDay) / 7;
            // Boomers ignore the move-type roll for speed: 20–25 divided by the day divisor, for
            // example about 1.54–1.92 on day 1.
            m_fAddMoveSpeed = Random.Range(20.0f, 25.0f) / nSpeed;
        }
        else if(m_eClass == MONSTER_CLASS.e_TANK)
        {
            int nSpeed = (95 - DataManager.Instance.m_nDay) / 7;
            // Tanks get the lowest range: 10–15 divided by the day divisor, for example about
            // 0.77–1.15 on day 1.
            m_fAddMoveSpeed = Random.Range(10.0f, 15.0f) / nSpeed;
        }
        m_fColRotateSpeed = Random.Range(0.4f, 0.5f);

        // HP is only set in story mode. In other modes m_fMaxHP stays 0 unless
        // SetInfinityZombieStat assigns it.
        if (DataManager.Instance.m_nGameMode == GameMode.STORY)
        {
            if (DataManager.Instance.m_bNight == true)
            {
                // Night makes story zombies 20% faster. Event modifiers below re-roll the speed
                // and apply their own night factor.
                m_fAddMoveSpeed = m_fAddMoveSpeed * 1.2f;
            }

            if (DataManager.Instance.m_nDay > 20)
            {
                // HP = GetHP(day) × the class's integer value × a tier factor: days 1–5 ×1, 6–10
                // ×1.2, 11–15 ×1.5, 16–20 ×1.7, 21 and later ×2. For example, day 12 gives
                // GetHP(12) × class × 1.5.
                m_fMaxHP = DataManager.Instance.GetMonsterData().GetHP(DataManager.Instance.m_nDay) * (int)m_eClass * 2.0f;
            }
            else if (DataManager.Instance.m_nDay > 15)
            {
                m_fMaxHP = DataManager.Instance.GetMonsterData().GetHP(DataManager.Instance.m_nDay) * (int)m_eClass * 1.7f;
            }
            else if (DataManager.Instance.m_nDay > 10)
            {
                m_fMaxHP = DataManager.Instance.GetMonsterData().GetHP(DataManager.Instance.m_nDay) * (int)m_eClass * 1.5f;
            }
            else if (DataManager.Instance.m_nDay > 5)
            {
                m_fMaxHP = DataManager.Instance.GetMonsterData().GetHP(DataManager.Instance.m_nDay) * (int)m_eClass * 1.2f;
            }
            else
            {
                m_fMaxHP = DataManager.Instance.GetMonsterData().GetHP(DataManager.Instance.m_nDay) * (int)m_eClass;
            }
            // The zombie starts at full health.
            m_fHP = m_fMaxHP;
        }

        // Modifiers run after the base stats because they scale m_fMaxHP and replace the speed
        // roll. If several flags are set, all of them apply in turn: alarm and night together
        // divide HP by 3 and then by 1.5, and the last speed roll is kept.
        if (m_bAlarmEvent == true)
        {
            SetAlarmZombie();
        }
        if (m_bDayOverEvent == true)
        {
            SetDayOverZombie();
        }
        if (m_bNightEvent == true)
        {
            SetNightZombie();
        }
    }

    /// <summary>
    /// Scales with seconds of play. The HP factor is 1 + 0.0033·t, capped at 3 from about 606 s
    /// (300 s gives 1.99); HP is GetHP(1) × class × that factor. Speed is 1 + 0.0008·t, capped at
    /// 1.3 from 375 s. Start reassigns m_fAddMoveSpeed for each class it handles, so a speed set
    /// here before Start runs is replaced, but the HP is kept outside story mode.
    /// </summary>
    public void SetInfinityZombieStat(float fPlayTime)
    {
        float fMaxHP = 1.0f + fPlayTime * 0.0033f;
        if (fMaxHP > 3.0f)
        {
            fMaxHP = 3.0f;
        }
        m_fMaxHP = DataManager.Instance.GetMonsterData().GetHP(1) * (int)m_eClass * fMaxHP;
        m_fHP = m_fMaxHP;

        m_fAddMoveSpeed = 1.0f + fPlayTime * 0.0008f;
        if (m_fAddMoveSpeed > 1.3f)
        {
            m_fAddMoveSpeed = 1.3f;
        }
    }

    public Rigidbody GetRigibody()
    {
        return m_Rigibody;
    }

    /// <summary>
    /// Has an effect only when called before Start, for example right after instantiation. The flag
    /// is also read every frame by UpdateMove for the detection radius.
    /// </summary>
    public void SetAlarmEvent(bool bEvent = true)
    {
        m_bAlarmEvent = bEvent;
    }

    public void SetDayOverEvent(bool bEvent = true)
    {
        m_bDayOverEvent =  bEvent;
    }

    public void SetNightEvent(bool bEvent = true)
    {
        m_bNightEvent = bEvent;
    }

    /// <summary>
    /// Alarm zombies have a third of their HP, always use zombie run and roll 30–35 divided by the
    /// day divisor: about 2.31–2.69 on day 1, and ×1.2 at night.
    /// </summary>
    private void SetAlarmZombie()
    {
        m_fMaxHP = m_fMaxHP / 3;
        m_fHP = m_fMaxHP;

        m_eMoveType = MONSTER_MOVE_TYPE.e_ZOMBIE_RUN;

        int nSpeed = (95 - DataManager.Instance.m_nDay) / 7;
        m_fAddMoveSpeed = Random.Range(30.0f, 35.0f) / nSpeed;

        if (DataManager.Instance.m_bNight == true)
        {
            m_fAddMoveSpeed = m_fAddMoveSpeed * 1.2f;
        }
    }

    /// <summary>
    /// Day-over zombies get 20% more HP, with the same forced zombie run and speed roll as the
    /// alarm case.
    /// </summary>
    private void SetDayOverZombie()
    {
        m_fMaxHP = m_fMaxHP * 1.2f;
        m_fHP = m_fMaxHP;

        m_eMoveType = MONSTER_MOVE_TYPE.e_ZOMBIE_RUN;

        int nSpeed = (95 - DataManager.Instance.m_nDay) / 7;
        m_fAddMoveSpeed = Random.Range(30.0f, 35.0f) / nSpeed;

        if (DataManager.Instance.m_bNight == true)
        {
            m_fAddMoveSpeed = m_fAddMoveSpeed * 1.2f;
        }
    }

    /// <summary>
    /// Night-event zombies have two thirds of their HP. Their night speed factor is 1.1, not the
    /// 1.2 used by the other modifiers.
    /// </summary>
    private void SetNightZombie()
    {
        m_fMaxHP = m_fMaxHP / 1.5f;
        m_fHP = m_fMaxHP;

        m_eMoveType = MONSTER_MOVE_TYPE.e_ZOMBIE_RUN;

        int nSpeed = (95 - DataManager.Instance.m_nDay) / 7;
        m_fAddMoveSpeed = Random.Range(30.0f, 35.0f) / nSpeed;

        if (DataManager.Instance.m_bNight == true)
        {
            m_fAddMoveSpeed = m_fAddMoveSpeed * 1.1f;
        }
    }

    /// <summary>
    /// Removes the two UI objects created in Start, which would otherwise outlive the zombie
    /// because they are not its children.
    /// </summary>
    void OnDestroy()
    {
        GameObject.Destroy(m_objHPBar);
        m_sldHPBar = null;

        GameObject.Destroy(m_objDamage);
        m_mstDamage = null;
    }

    /// <summary>
    /// Picks the sound set passed to every SoundManager zombie call. Normal zombies on layer 26 use
    /// the female set, and all other normal zombies use the male set.
    /// </summary>
    private void LoadSound()
    {
        if (m_eClass == MONSTER_CLASS.e_NORMAL)
        {
            if (gameObject.layer == 26)
            {
                m_eMonsterSoundType = MONSTER_SOUND.e_FEMALE;
            }
            else
            {
                m_eMonsterSoundType = MONSTER_SOUND.e_MALE;
            }
        }
        else if (m_eClass == MONSTER_CLASS.e_BOOMER)
        {
            m_eMonsterSoundType = MONSTER_SOUND.e_BOOMER;
        }
        else if(m_eClass == MONSTER_CLASS.e_TANK)
        {
            m_eMonsterSoundType = MONSTER_SOUND.e_TANK;
        }
        // The eating clip is loaded for every zombie, although only contact with a dead player
        // plays it.
        m_acMonsterEat = SoundManager.Instance.LoadAudioClip("Sound/zombie/zombie_eating");
    }

    // Update is called once per frame
    void Update()
    {
        // The order matters: culling acts on the distance from the previous frame's UpdateMove,
        // and UpdateMove and UpdateAttack both check m_bAttack, so one frame does not both chase
        // and lunge.
        UpdatePerfomance();
        UpdateMove();
        UpdateAttack();
        UpdateHP();
        UpdateDead();
        UpdateRaycast();
        UpdatePoison();
    }

    /// <summary>
    /// Counts 3 seconds after a boomer's spit, then clamps and stops. m_bPoison stays true, so the
    /// boomer will not spit again until SetPoison(false) is called.
    /// </summary>
    private void UpdatePoison()
    {
        if (m_bPoison == false)
        {
            return;
        }
        if (m_bPoisonEnd == true)
        {
            return;
        }
        m_fPoisonTime += Time.deltaTime;
        if (m_fPoisonTime > 3.0f)
        {
            m_fPoisonTime = 3.0f;
            m_bPoisonEnd = true;
        }
    }

    /// <summary>
    /// 몬스터 성능 처리.
    /// </summary>
    private void UpdatePerfomance()
    {
        // Once a second, a zombie 35 or more units away is frozen: idle pose, no animator, no
        // gravity, no collider. Coming back within range restores all three and the class's move
        // animation. The distance is the one UpdateMove last stored.
        m_fCheckTime += Time.deltaTime;
        if (m_fCheckTime > 1.0f)
        {
            m_fCheckTime = 0.0f;
            if (m_fPlayerDistance >= 35.0f)
            {
                if (m_Animator.enabled == true)
                {
                    // The idle crossfade is requested before the animator is disabled, so the
                    // zombie freezes in idle rather than mid-stride.
                    AnimationPlayFade("Zombie_Idle");
                    m_Animator.enabled = false;
                    m_Rigibody.useGravity = false;
                    m_Collider.enabled = false;
                }
            }
            else
            {
                if (m_Animator.enabled == false)
                {
                    m_Animator.enabled = true;
                    m_Rigibody.useGravity = true;
                    m_Collider.enabled = true;
                    if (m_eClass == MONSTER_CLASS.e_NORMAL)
                    {
                        // The same class and move-type mapping as in UpdateMove: a normal runner
                        // plays Walk, zombie run plays Zombie_Run, a walker plays Zombie_Walk, the
                        // boomer plays Walk2 and the tank plays Run.
                        if (m_eMoveType == MONSTER_MOVE_TYPE.e_RUN)
                        {
                            AnimationPlayFade("Walk");
                        }
                        else if (m_eMoveType == MONSTER_MOVE_TYPE.e_ZOMBIE_RUN)
                        {
                            AnimationPlayFade("Zombie_Run");
                        }
                        else
                        {
                            AnimationPlayFade("Zombie_Walk");
                        }
                    }
                    else if (m_eClass == MONSTER_CLASS.e_BOOMER)
                    {
                        AnimationPlayFade("Walk2");
                    }
                    else if (m_eClass == MONSTER_CLASS.e_TANK)
                    {
                        AnimationPlayFade("Run");
                    }
                }
            }
        }
    }

    /// <summary>
    /// 몬스터 이동 처리.
    /// </summary>
    private void UpdateMove()
    {
        // Dead, attacking and eating zombies do not move. The early returns skip the distance
        // update, which leaves m_fPlayerDistance stale for culling.
        if (m_bDead == true)
        {
            return;
        }

        if (m_bAttack == true)
        {
            return;
        }

        if (m_bEating == true)
        {
            return;
        }

        // While the result screen is up, zombies freeze unless the player is dead; then they keep
        // moving and can reach the body to eat.
        if (DataManager.Instance.m_bResult == true)
        {
            if (m_objPlayer.GetComponent<PlayerControl>().IsDead())
            {
            }
            else
            {
                return;
            }
        }

        // Either the normal chase or grenade lure runs, or the collision-recovery routine does.
        if (m_bCollision == false)
        {
            // The lure fully replaces the chase. Because of the return, while the flag is set
            // zombies never chase the player, even when no object tagged Grenade is found.
            if (DataManager.Instance.m_bUsedGrenade == true)
            {
                if (!m_objGrenade)
                {
                    m_objGrenade = GameObject.FindGameObjectWithTag("Grenade");
                }

                if (m_objGrenade)
                {
                    // Stored in the same field as the player distance, so culling also measures
                    // from the grenade while the lure is active.
                    m_fPlayerDistance = Vector3.Distance(transform.position, m_objGrenade.transform.position);
                    // Only zombies within 30 units of the grenade are drawn to it; the rest stand
                    // still for as long as the lure flag is set.
                    if (m_fPlayerDistance < 30.0f)
                    {
                        if (!m_bMove)
                        {
                            if (m_Animator.enabled == true)
                            {
                                m_bMove = true;
                                AnimationPlayFade("Zombie_Run");
                            }
                        }

                        // Grenade pull uses a base speed of 5 plus the bonus, five times the chase
                        // base. A day-1 walker with a bonus of 1 moves 6 units per second.
                        transform.Translate((Vector3.forward) * Time.deltaTime * (5.0f + m_fAddMoveSpeed));

                        Vector3 vecGrenade = m_objGrenade.transform.position;
                        vecGrenade.y = transform.position.y;
                        // The zombie only turns to face its target in GameState.PLAY; in other
                        // states it keeps walking along its current heading.
                        if (DataManager.Instance.m_nGameState == GameState.PLAY)
                        {
                            transform.LookAt(vecGrenade);
                        }

                        m_fHowlSoundTime += Time.deltaTime;                        

                        if (m_eClass == MONSTER_CLASS.e_NORMAL)
                        {
                            // Normal zombies roll 0–14 and howl only on 0–6, passing the roll as
                            // the clip index, so about 7 of 15 periods are heard.
                            if (m_fHowlSoundTime > 2.0f + m_fHowlSoundRandTime)
                            {
                                m_fHowlSoundRandTime = Random.Range(0, 15) / 10;
                                m_fHowlSoundTime = 0.0f;
                                int nSoundRand = Random.Range(0, 15);
                                if (nSoundRand <= 6)
                                {
                                    SoundManager.Instance.PlayZombieHowlSound(m_eMonsterSoundType, nSoundRand);
                                }
                            }
                        }
                        else
                        {
                            // Other classes roll 0–6, so the check always passes and they howl
                            // every period, with the roll as the clip index.
                            if (m_fHowlSoundTime > 1.0f + m_fHowlSoundRandTime)
                            {
                                m_fHowlSoundRandTime = Random.Range(0.0f, 1.0f);
                                m_fHowlSoundTime = 0.0f;
                                int nSoundRand = Random.Range(0, 7);
                                if (nSoundRand <= 6)
                                {
                                    SoundManager.Instance.PlayZombieHowlSound(m_eMonsterSoundType, nSoundRand);
                                }
                            }
                        }
                    }
                }
                return;
            }

            if (m_objPlayer)
            {
                // In the title and lobby states the bonus is replaced by a fixed value per move type. This
                // overwrites the value rolled in Start for good, not just while in that state.
                if (DataManager.Instance.m_nGameState == GameState.TITLE ||
                    DataManager.Instance.m_nGameState == GameState.LOBBY)
                {
                    if (m_eMoveType == MONSTER_MOVE_TYPE.e_WALK)
                    {
                        m_fAddMoveSpeed = 0.15f;
                    }
                    else if (m_eMoveType == MONSTER_MOVE_TYPE.e_RUN)
                    {
                        m_fAddMoveSpeed = 0.3f;
                    }
                    else if (m_eMoveType == MONSTER_MOVE_TYPE.e_ZOMBIE_RUN)
                    {
                        m_fAddMoveSpeed = 0.6f;
                    }
                }

                // Event zombies detect the player from farther away: 35 units for alarm, 37 for
                // day-over and 36 for night. Later checks overwrite earlier ones, so night wins
                // over day-over and day-over wins over alarm.
                int nAddRange = 0;
                if (m_bAlarmEvent == true)
                {
                    nAddRange = 5;
                }
                if (m_bDayOverEvent == true)
                {
                    nAddRange = 7;
                }
                if (m_bNightEvent == true)
                {
                    nAddRange = 6;
                }

                m_fPlayerDistance = Vector3.Distance(transform.position, m_objPlayer.transform.position);
                // For example, a day-over zombie starts chasing at under 37 units and goes idle at
                // 37 or more.
                if (m_fPlayerDistance < (30 + nAddRange))
                {
                    // m_bMove is set only while the animator is on, so a culled zombie keeps
                    // retrying the animation until culling re-enables it.
                    if (!m_bMove)
                    {
                        if (m_Animator.enabled == true)
                        {
                            m_bMove = true;
                            if (m_eClass == MONSTER_CLASS.e_NORMAL)
                            {
                                if (m_eMoveType == MONSTER_MOVE_TYPE.e_RUN)
                                {
                                    AnimationPlayFade("Walk");
                                }
                                else if (m_eMoveType == MONSTER_MOVE_TYPE.e_ZOMBIE_RUN)
                                {
                                    AnimationPlayFade("Zombie_Run");
                                }
                                else
                                {
                                    AnimationPlayFade("Zombie_Walk");
                                }
                            }
                            else if(m_eClass == MONSTER_CLASS.e_BOOMER)
                            {
                                AnimationPlayFade("Walk2");
                            }
                            else if (m_eClass == MONSTER_CLASS.e_TANK)
                            {
                                AnimationPlayFade("Run");
                            }
                        }
                    }
                    else
                    {
                        if (m_eClass == MONSTER_CLASS.e_TANK)
                        {
                            // Jump is restarted on every frame the tank is 3–5 units away, which
                            // keeps resetting its timer. About one second after the tank leaves
                            // that band, it crossfades back to Run.
                            if (m_fPlayerDistance > 3 && m_fPlayerDistance < 5)
                            {
                                AnimationPlay("Jump");
                            }
                            if (m_strAniName == "Jump")
                            {
                                m_fAniPlayTime += Time.deltaTime;
                                if (m_fAniPlayTime > 1.0f)
                                {
                                    m_fAniPlayTime = 0.0f;
                                    AnimationPlayFade("Run");
                                }
                            }
                        }
                    }

                    // Chase speed is 1 plus the bonus in units per second. A day-1 walker moves
                    // 1–2.15 units per second.
                    transform.Translate((Vector3.forward) * Time.deltaTime * (1.0f + m_fAddMoveSpeed));

                    Vector3 vecPlayer = m_objPlayer.transform.position;
                    vecPlayer.y = transform.position.y;
                    if (DataManager.Instance.m_nGameState == GameState.PLAY)
                    {
                        transform.LookAt(vecPlayer);
                    }

                    m_fHowlSoundTime += Time.deltaTime;                    
                    
                    if (m_eClass == MONSTER_CLASS.e_NORMAL)
                    {
                        if (m_fHowlSoundTime > 2.0f + m_fHowlSoundRandTime)
                        {
                            m_fHowlSoundRandTime = Random.Range(0, 15) / 10;
                            m_fHowlSoundTime = 0.0f;
                            int nSoundRand = Random.Range(0, 15);
                            if (nSoundRand <= 6)
                            {
                                SoundManager.Instance.PlayZombieHowlSound(m_eMonsterSoundType, nSoundRand);
                            }
                        }
                    }
                    else
                    {
                        if (m_fHowlSoundTime > 1.0f + m_fHowlSoundRandTime)
                        {
                            m_fHowlSoundRandTime = Random.Range(0.0f, 1.0f);
                            m_fHowlSoundTime = 0.0f;
                            int nSoundRand = Random.Range(0, 7);
                            if (nSoundRand <= 6)
                            {
                                SoundManager.Instance.PlayZombieHowlSound(m_eMonsterSoundType, nSoundRand);
                            }
                        }
                    }                   
                }
                else
                {
                    // Leaving range stops the walk animation once; the zombie stays in place until
                    // the player returns.
                    if (m_bMove)
                    {
                        m_bMove = false;
                        AnimationPlayFade("Zombie_Idle");
                    }                    
                }
            }
            else
            {
                // While no player is found, the zombie neither moves nor shows its HP bar, because
                // UpdateHP also returns without a player.
                m_fPlayerDelayLoad += Time.deltaTime;
                if (m_fPlayerDelayLoad > 0.5f)
                {
                    m_objPlayer = GameObject.FindGameObjectWithTag("Player");
                    m_fPlayerDelayLoad = 0.0f;
                }
            }
        }
        else
        {
            // Collision recovery: for the first 0.3 s the zombie backs up at m_fColRotateSpeed × 5
            // (2–2.5 units per second), until 1 s it walks forward at chase speed, and then the
            // flag clears. It turns every frame throughout.
            if (m_objPlayer)
            {
                float fX = transform.position.x - m_objPlayer.transform.position.x;
                float fZ = transform.position.z - m_objPlayer.transform.position.z;

                float fAbsoluteValue_X = Mathf.Abs(fX);
                float fAbsoluteValue_Z = Mathf.Abs(fZ);

                m_fCollisionTime += Time.deltaTime;
                if (m_fCollisionTime <= 0.3f)
                {
                    transform.Translate((Vector3.back) * Time.deltaTime * (m_fColRotateSpeed * 5.0f));
                }
                else if (m_fCollisionTime <= 1.0f)
                {
                    transform.Translate((Vector3.forward) * Time.deltaTime * (1.0f + m_fAddMoveSpeed));
                }
                
                if (m_fCollisionTime > 1.0f)
                {
                    m_fCollisionTime = 0.0f;
                    m_bCollision = false;
                }

                // The turn direction comes from the larger axis of the offset from the player and
                // the sign of the other axis. For example, fX = 10 and fZ = −2 gives |X| > |Z|
                // with fZ < 0, so the zombie turns −0.45° per frame. When the two absolute values
                // are equal, it does not turn. The turn is per frame, so its speed depends on the
                // frame rate.
                if (fAbsoluteValue_X > fAbsoluteValue_Z)
                {
                    if (fZ < 0)
                    {
                        transform.Rotate(new Vector3(0.0f, -m_fColRotateSpeed, 0.0f));
                    }
                    else
                    {
                        transform.Rotate(new Vector3(0.0f, m_fColRotateSpeed, 0.0f));
                    }
                }
                else if (fAbsoluteValue_X < fAbsoluteValue_Z)
                {
                    if (fX < 0)
                    {
                        transform.Rotate(new Vector3(0.0f, -m_fColRotateSpeed, 0.0f));
                    }
                    else
                    {
                        transform.Rotate(new Vector3(0.0f, m_fColRotateSpeed, 0.0f));
                    }
                }
            }
            else
            {
                m_fPlayerDelayLoad += Time.deltaTime;
                if (m_fPlayerDelayLoad > 0.5f)
                {
                    m_objPlayer = GameObject.FindGameObjectWithTag("Player");
                    m_fPlayerDelayLoad = 0.0f;
                }
            }
        }
    }

    /// <summary>
    /// 몬스터 공격 처리.
    /// </summary>
    private void UpdateAttack()
    {
        // Scripted lunge driven by pitch. Phase 0 tilts back about 7° at 40° per second. Phase 1
        // tilts forward about 15° at 60° per second while sliding forward 3 units per second.
        // Phase 2 tilts back at 50° per second until the pitch passes zero and eulerAngles.x wraps
        // to near 360, which meets the ≥ 8 test.
        if (m_bAttack == false)
        {
            return;
        }

        // The same result-screen freeze as in UpdateMove: the lunge pauses unless the player is
        // dead.
        if (DataManager.Instance.m_bResult == true)
        {
            if (m_objPlayer.GetComponent<PlayerControl>().IsDead())
            {
            }
            else
            {
                return;
            }
        }

        if (m_nAttackFlag == 0)
        {
            m_fAttackAngle = transform.rotation.eulerAngles.x - Time.deltaTime * 40.0f;
            // m_fAttackTime accumulates the same amount the angle changes, so the threshold of 7
            // means about 7° of back tilt, or about 0.175 s.
            m_fAttackTime += Time.deltaTime * 40.0f;
            if (m_fAttackTime >= 7.0f)
            {
                m_nAttackFlag = 1;
                m_fAttackTime = 0.0f;
            }
        }
        else if (m_nAttackFlag == 1)
        {
            m_fAttackAngle = transform.rotation.eulerAngles.x + Time.deltaTime * 60.0f;
            m_fAttackTime += Time.deltaTime * 60.0f;
            transform.Translate((Vector3.forward) * (Time.deltaTime * 3.0f));
            if (m_fAttackTime >= 15.0f)
            {
                m_nAttackFlag = 2;
                m_fAttackTime = 0.0f;
            }
        }
        else if (m_nAttackFlag == 2)
        {
            m_fAttackAngle = transform.rotation.eulerAngles.x - Time.deltaTime * 50.0f;
            m_fAttackTime += Time.deltaTime * 50.0f;
            // On leaving phase 2, pitch is set back to 0, the phase resets and physics is handed
            // back by clearing isKinematic, which OnCollisionEnter set.
            if (m_fAttackAngle >= 8.0f)
            {
                m_fAttackAngle = 0.0f;
                m_nAttackFlag = 0;
                m_fAttackTime = 0.0f;
                m_bAttack = false;
                m_Rigibody.isKinematic = false;
            }
        }

        // Only pitch is driven here; yaw and roll are carried over, so the facing set by LookAt
        // survives the lunge.
        transform.rotation = Quaternion.Euler(m_fAttackAngle, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
    }

    /// <summary>
    /// 몬스터 HP바 처리(슬라이드UI 스프라이트UI 교체).
    /// </summary>
    private void UpdateHP()
    {
        // Keeps the HP bar and damage popup over the zombie's head. The world anchor is projected
        // through the main camera's viewport into the UI camera's world space, then shifted 0.18
        // left.
        if (!m_objPlayer)
        {
            return;
        }

        Vector3 vecLookPlayer = m_objPlayer.transform.position - transform.position;

        // 3D -> 2D로 변경.
        Vector3 vViewPos = Camera.main.WorldToViewportPoint(m_trsHPCube.position);
        Vector3 vec2Dresult = UICamera.mainCamera.ViewportToWorldPoint(vViewPos);
        
        Vector3 vm2OFFSET_POS01 = new Vector3(vec2Dresult.x - 0.18f, vec2Dresult.y, 0.0f);
        // Scale is reduced by 0.015 per unit of x offset from the zombie to the player and is
        // never clamped. A player 20 units toward +x shrinks the bar by 0.3.
        Vector3 vm2OFFSET_SCALE = new Vector3(transform.localScale.x - vecLookPlayer.x * 0.015f, transform.localScale.y - vecLookPlayer.x * 0.015f, transform.localScale.z);

        Vector3 vecMonsterPos = Camera.main.WorldToScreenPoint(transform.position);

        if (m_sldHPBar)
        {
            m_sldHPBar.transform.position = vm2OFFSET_POS01;
            m_sldHPBar.transform.localScale = vm2OFFSET_SCALE;
            // The fill is the fraction of HP left. HP can fall below zero on the killing hit, so
            // the ratio can go negative.
            m_sldHPBar.value = m_fHP / m_fMaxHP;

            if (m_sldHPBar.enabled == true)
            {
                // The bar fades out linearly over the 2.5 seconds set by a hit, and is then
                // disabled.
                m_fHPViewCount -= Time.deltaTime;
                if (m_fHPViewCount < 0.0f)
                {
                    m_fHPViewCount = 0.0f;
                    m_sldHPBar.enabled = false;
                }
                m_sldHPBar.alpha = m_fHPViewCount;
            }

            // A negative screen x or y means off the left or bottom edge, and a negative z means
            // behind the camera; in these cases both UI objects are hidden.
            if (vecMonsterPos.x < 0 || vecMonsterPos.y < 0 || vecMonsterPos.z < 0)
            {
                m_objHPBar.SetActive(false);
            }
            else
            {
                m_objHPBar.SetActive(true);
            }
        }

        if (m_mstDamage)
        {
            m_mstDamage.transform.localScale = vm2OFFSET_SCALE * 0.6f;
            m_mstDamage.SetPosition(vm2OFFSET_POS01);

            if (vecMonsterPos.x < 0 || vecMonsterPos.y < 0 || vecMonsterPos.z < 0)
            {
                m_objDamage.SetActive(false);
            }
            else
            {
                m_objDamage.SetActive(true);
            }
        }

        // Ends the 0.1-second window set by SetDamage, after which hits are accepted again.
        if (m_bNoPieceDamage == true)
        {
            //한점을 맞을때 여러번 데미지 적용 막기
            m_fNoPieceDamageCount += Time.deltaTime;
            if (m_fNoPieceDamageCount > 0.1f)
            {
                m_fNoPieceDamageCount = 0.0f;
                m_bNoPieceDamage = false;
            }
        }
    }

    /// <summary>
    /// 몬스터 사망 처리.
    /// </summary>
    private void UpdateDead()
    {
        // Death animations play for 3 seconds, then the smoke puff and drop appear and the zombie
        // is destroyed.
        if (m_bDead == false)
        {
            return;
        }

        m_fDeadTime += Time.deltaTime;
        if (m_fDeadTime > 3.0f)
        {
            // Pushing the timer far below zero keeps this block from running again in later frames
            // before Destroy takes effect.
            m_fDeadTime = -3000.0f;

            GameObject obj = GameObject.Instantiate(Resources.Load("Effect/SmokePuff")) as GameObject;
            obj.transform.position = transform.position;
            // The puff is parented only long enough to set a local offset behind the body, which
            // is farther for Death_01. It is then unparented so it survives the zombie's
            // destruction.
            obj.transform.parent = transform;
            OnDropItem(transform.position);
            if(m_nDeadMotion == 0)
            {
                obj.transform.localPosition = new Vector3(0.0f, 0.7f, -1.7f);
            }
            else
            {
                obj.transform.localPosition = new Vector3(0.0f, 0.7f, -0.3f);
            }
            obj.transform.parent = null;
            GameObject.Destroy(transform.gameObject);
        }        
    }

    private void UpdateRaycast()
    {
    }

    /// <summary>
    /// Switches instantly, with no blend. It records the name and resets the timer that the tank's
    /// jump check uses.
    /// </summary>
    public void AnimationPlay(string strName)
    {
        m_Animator.Play(strName);
        m_strAniName = strName;
        m_fAniPlayTime = 0.0f;
    }

    /// <summary>
    /// Blends over 0.5 seconds. This is the usual way every other animation change in this class is
    /// made, so m_strAniName stays current.
    /// </summary>
    public void AnimationPlayFade(string strName)
    {
        m_Animator.CrossFade(strName, 0.5f);
        m_strAniName = strName;
        m_fAniPlayTime = 0.0f;
    }

    public void SetDamageRate(int nRate)
    {
        m_nDamageRate = nRate;
    }

    /// <summary>
    /// Each call is one hit. nHitPieced is how many pieces hit together, and their shared damage is
    /// applied once. Further calls within 0.1 s are dropped.
    /// </summary>
    public void SetDamage(int nHitPieced)
    {
        if (m_bDead == true)
        {
            return;
        }

        if (m_bNoPieceDamage)
        {
            //한점을 맞을때 여러번 데미지 적용 막기
            return;
        }
        m_bNoPieceDamage = true;
        // The window is started before the damage roll, so even a zero-damage hit blocks others
        // for 0.1 seconds.
        m_fNoPieceDamageCount = 0.0f;

        //몬스터 타격 처리.
        int nAttackPoint = 0;

        //ex)50 ~ 100
        int nRand = Random.Range(m_nDamageRate, 101);

        //계산식공 = 무기공격력 * (Rand / 100)
        nAttackPoint = DataManager.Instance.GetAccount().GetPlayer().GetAttack() * nRand / 100;
        // Integer math: with attack 40 and a rate of 50, the roll is 50–100 and the damage is
        // 20–40. A result of 0 or less does nothing further.
        if (nAttackPoint <= 0)
        {
            return;
        }

        //여러점을 맞은 경우.
        if (nHitPieced > 1)
        {
            // Divided first, then scaled. For example, 40 damage from 5 pieces gives 40/5 = 8,
            // then ×1.8 = 14.4, which truncates to 14.
            nAttackPoint = (int)(nAttackPoint / nHitPieced * 1.8f);
        }

        //좀비HP 바이기.
        m_fHPViewCount = 2.5f;
        if (m_sldHPBar)
        {
            m_sldHPBar.enabled = true;
            m_sldHPBar.alpha = m_fHPViewCount;
        }

        //몬스터가 얼마나 타격 당했는지 표시.
        if (Random.Range(0, 10) < 1)
        {
            transform.Translate(Vector3.back);
        }

        //몬스터 신음소리 .
        int nSoundRand = Random.Range(0, 10);
        // Rolls 0–9 and plays a hit sound on 0–7, so 80% of hits are heard, with the roll as the
        // clip index.
        if (nSoundRand <= 7)
        {
            SoundManager.Instance.PlayZombieHitSound(m_eMonsterSoundType, nSoundRand);
        }

        if (m_mstDamage)
        {
            m_mstDamage.SetDamage(nAttackPoint);
        }

        // HP is not clamped, so it can go below zero.
        m_fHP -= nAttackPoint;
        DataManager.Instance.m_nHitZombie++;

        // The combo counter only increments when the flag is already set, so the first hit of a
        // chain starts the flag without counting. The max combo follows the running count.
        if (DataManager.Instance.m_bComboFlag == true)
        {
            DataManager.Instance.m_nCombo++;
            if (DataManager.Instance.m_nCombo >= DataManager.Instance.m_nMaxCombo)
            {
                DataManager.Instance.m_nMaxCombo = DataManager.Instance.m_nCombo;
            }
        }
        DataManager.Instance.m_fComboFalgCount = 0.0f;
        DataManager.Instance.m_bComboFlag = true;

        // Death: the collider and vertical motion are stopped, and the animator is switched back
        // on if culling had turned it off, so the death animation plays. UpdateDead takes over
        // from here.
        if(m_fHP <= 0.0f)
        {
            m_bDead = true;
            m_Collider.enabled = false;
            m_Rigibody.constraints = RigidbodyConstraints.FreezePositionY;
            if (m_Animator.enabled == false)
            {
                m_Animator.enabled = true;
            }
            m_nDeadMotion = Random.Range(0, 2);
            if(m_nDeadMotion == 0)
            {
                m_Animator.CrossFade("Death_01", 0.5f);
            }
            else
            {
                m_Animator.CrossFade("Death_02", 0.5f);
            }
            
            //몬스터 사망 사운드.
            if (m_eClass == MONSTER_CLASS.e_NORMAL)
            {
                // Normal zombies roll 0–11 and play on 0–8, 75% of deaths. Others roll 0–7, which
                // always passes.
                int nSoundRandDeath = Random.Range(0, 12);
                if (nSoundRandDeath <= 8)
                {
                    SoundManager.Instance.PlayZombieDeathSound(m_eMonsterSoundType, nSoundRandDeath);
                }
            }
            else
            {
                int nSoundRandDeath = Random.Range(0, 8);
                if (nSoundRandDeath <= 8)
                {
                    SoundManager.Instance.PlayZombieDeathSound(m_eMonsterSoundType, nSoundRandDeath);
                }
            }

            // Test Exp.
            int nLv = DataManager.Instance.GetAccount().GetPlayer().GetLevel();
            // Random.Range(2, 3) always returns 2. On day 4, score adds 4 + 15 × 2 × 2 = 64 per
            // class unit. Exp adds 6 × 2 × (class + 1) minus level/3. Gold adds 5–21, because the
            // int maximum of 20 + day/2 is exclusive.
            if (DataManager.Instance.m_bNight == false)
            {
                DataManager.Instance.m_nScore += (DataManager.Instance.m_nDay + 15 * (DataManager.Instance.m_nDay / 3 + 1) * Random.Range(2, 3) * 1) * (int)m_eClass;
                DataManager.Instance.m_nExp += ((DataManager.Instance.m_nDay + 2) * Random.Range(2, 3) * ((int)m_eClass + 1)) - (nLv / 3);
                DataManager.Instance.m_nGold += Random.Range(5, 20 + DataManager.Instance.m_nDay / 2);
            }
            else if (DataManager.Instance.m_bNight == true)
            {
                // At night, score and exp are doubled and gold is rolled from 10 up to 39 + day/2.
                DataManager.Instance.m_nScore += (DataManager.Instance.m_nDay + 15 * (DataManager.Instance.m_nDay / 3 + 1) * Random.Range(2, 3) * 1) * (int)m_eClass * 2;
                DataManager.Instance.m_nExp += (((DataManager.Instance.m_nDay + 2) * Random.Range(2, 3) * ((int)m_eClass + 1)) - (nLv / 3)) * 2;
                DataManager.Instance.m_nGold += Random.Range(10, 40 + DataManager.Instance.m_nDay / 2);
            }
            DataManager.Instance.m_nKillZombie++;
        }
    }

    //폭탄에 의하여 데미지 입었을 때.
    public void SetBombDamage()
    {
        if (m_bDead == true)
        {
            return;
        }

        // An int range with exclusive maximum, so the damage is 90–179.
        int nAttackPoint = Random.Range(90, 180);

        //좀비HP 바이기.
        m_fHPViewCount = 2.5f;
        if (m_sldHPBar)
        {
            m_sldHPBar.enabled = true;
            m_sldHPBar.alpha = m_fHPViewCount;
        }

        //몬스터가 얼마나 타격 당했는지 표시.
        if (Random.Range(0, 10) < 1)
        {
            transform.Translate(Vector3.back);
        }

        if (m_mstDamage)
        {
            m_mstDamage.SetDamage(nAttackPoint);
        }

        m_fHP -= nAttackPoint;

        //폭탄에 의한 콤보.
        if (DataManager.Instance.m_bComboFlag == true)
        {
            DataManager.Instance.m_nCombo++;
            if (DataManager.Instance.m_nCombo >= DataManager.Instance.m_nMaxCombo)
            {
                DataManager.Instance.m_nMaxCombo = DataManager.Instance.m_nCombo;
            }
        }
        DataManager.Instance.m_fComboFalgCount = 0.0f;
        DataManager.Instance.m_bComboFlag = true;

        if (m_fHP <= 0.0f)
        {
            m_bDead = true;
            m_Collider.enabled = false;
            m_Rigibody.constraints = RigidbodyConstraints.FreezePositionY;

            //몬스터가 폭파되어 죽어서 속도 조절
            transform.position = new Vector3(transform.position.x, m_objPlayer.transform.position.y, transform.position.z);

            if (m_Animator.enabled == false)
            {
                m_Animator.enabled = true;
            }
            m_nDeadMotion = Random.Range(0, 2);
            if (m_nDeadMotion == 0)
            {
                m_Animator.CrossFade("Death_01", 0.5f);
            }
            else
            {
                m_Animator.CrossFade("Death_02", 0.5f);
            }

            //몬스터 사망 사운드.
            if (m_eClass == MONSTER_CLASS.e_NORMAL)
            {
                int nSoundRandDeath = Random.Range(0, 12);
                if (nSoundRandDeath <= 8)
                {
                    SoundManager.Instance.PlayZombieDeathSound(m_eMonsterSoundType, nSoundRandDeath);
                }
            }
            else
            {
                int nSoundRandDeath = Random.Range(0, 8);
                if (nSoundRandDeath <= 8)
                {
                    SoundManager.Instance.PlayZombieDeathSound(m_eMonsterSoundType, nSoundRandDeath);
                }
            }

            // Test Exp.
            int nLv = DataManager.Instance.GetAccount().GetPlayer().GetLevel();
            if (DataManager.Instance.m_bNight == false)
            {
                DataManager.Instance.m_nScore += (DataManager.Instance.m_nDay + 15 * (DataManager.Instance.m_nDay / 3 + 1) * Random.Range(2, 3) * 1) * (int)m_eClass;
                DataManager.Instance.m_nExp += ((DataManager.Instance.m_nDay + 2) * Random.Range(2, 3) * ((int)m_eClass + 1)) - (nLv / 3);
                DataManager.Instance.m_nGold += Random.Range(5, 20 + DataManager.Instance.m_nDay / 2);
            }
            else if (DataManager.Instance.m_bNight == true)
            {
                DataManager.Instance.m_nScore += (DataManager.Instance.m_nDay + 15 * (DataManager.Instance.m_nDay / 3 + 1) * Random.Range(2, 3) * 1) * (int)m_eClass * 2;
                DataManager.Instance.m_nExp += (((DataManager.Instance.m_nDay + 2) * Random.Range(2, 3) * ((int)m_eClass + 1)) - (nLv / 3)) * 2;
                DataManager.Instance.m_nGold += Random.Range(10, 40 + DataManager.Instance.m_nDay / 2);
            }
            DataManager.Instance.m_nKillZombie++;
        }
    }

    //기타 데미지.
    public void SetPunchDamage(int nDamage)
    {
        if (m_bDead == true)
        {
            return;
        }

        //좀비HP 바이기.
        m_fHPViewCount = 2.5f;
        if (m_sldHPBar)
        {
            m_sldHPBar.enabled = true;
            m_sldHPBar.alpha = m_fHPViewCount;
        }

        //몬스터가 얼마나 타격 당했는지 표시.
        if (Random.Range(0, 10) < 1)
        {
            transform.Translate(Vector3.back);
        }

        if (m_mstDamage)
        {
            m_mstDamage.SetDamage(nDamage);
        }

        m_fHP -= nDamage;

        //기타 데미지에 의한 콤보.
        if (DataManager.Instance.m_bComboFlag == true)
        {
            DataManager.Instance.m_nCombo++;
            if (DataManager.Instance.m_nCombo >= DataManager.Instance.m_nMaxCombo)
            {
                DataManager.Instance.m_nMaxCombo = DataManager.Instance.m_nCombo;
            }
        }
        DataManager.Instance.m_fComboFalgCount = 0.0f;
        DataManager.Instance.m_bComboFlag = true;

        if (m_fHP <= 0.0f)
        {
            m_bDead = true;
            m_Collider.enabled = false;
            m_Rigibody.constraints = RigidbodyConstraints.FreezePositionY;
            if (m_Animator.enabled == false)
            {
                m_Animator.enabled = true;
            }
            m_nDeadMotion = Random.Range(0, 2);
            if (m_nDeadMotion == 0)
            {
                m_Animator.CrossFade("Death_01", 0.5f);
            }
            else
            {
                m_Animator.CrossFade("Death_02", 0.5f);
            }

            //몬스터 사망 사운드.
            if (m_eClass == MONSTER_CLASS.e_NORMAL)
            {
                int nSoundRandDeath = Random.Range(0, 12);
                if (nSoundRandDeath <= 8)
                {
                    SoundManager.Instance.PlayZombieDeathSound(m_eMonsterSoundType, nSoundRandDeath);
                }
            }
            else
            {
                int nSoundRandDeath = Random.Range(0, 8);
                if (nSoundRandDeath <= 8)
                {
                    SoundManager.Instance.PlayZombieDeathSound(m_eMonsterSoundType, nSoundRandDeath);
                }
            }

            // Test Exp.
            int nLv = DataManager.Instance.GetAccount().GetPlayer().GetLevel();
            if (DataManager.Instance.m_bNight == false)
            {
                DataManager.Instance.m_nScore += (DataManager.Instance.m_nDay + 15 * (DataManager.Instance.m_nDay / 3 + 1) * Random.Range(2, 3) * 1) * (int)m_eClass;
                DataManager.Instance.m_nExp += ((DataManager.Instance.m_nDay + 2) * Random.Range(2, 3) * ((int)m_eClass + 1)) - (nLv / 3);
                DataManager.Instance.m_nGold += Random.Range(5, 20 + DataManager.Instance.m_nDay / 2);
            }
            else if (DataManager.Instance.m_bNight == true)
            {
                DataManager.Instance.m_nScore += (DataManager.Instance.m_nDay + 15 * (DataManager.Instance.m_nDay / 3 + 1) * Random.Range(2, 3) * 1) * (int)m_eClass * 2;
                DataManager.Instance.m_nExp += (((DataManager.Instance.m_nDay + 2) * Random.Range(2, 3) * ((int)m_eClass + 1)) - (nLv / 3)) * 2;
                DataManager.Instance.m_nGold += Random.Range(10, 40 + DataManager.Instance.m_nDay / 2);
            }
            DataManager.Instance.m_nKillZombie++;
        }
    }

    /// <summary>
    /// 몬스터 아이템 드롭 방식.
    /// </summary>
    /// <param name="vecPos"></param>
    private void OnDropItem(Vector3 vecPos)
    {
        //드롭할 아이템 값 설정.
        int nItemId = 0;
        // The drop rate is scaled by 10 and added to a 10% base chance: rate 1 gives 20%, the 2x reward's 2 gives 30%.
        int nItemDropRate = DataManager.Instance.m_nItemDropRate * 10;
        // For example, with a rate of 0 the drop chance is 10%; gold is 40% of that, so 4% of all
        // kills.
        int nGetItem = Random.Range(0, 100);

        if (nGetItem < 10 + nItemDropRate)
        {
            // A roll of 0–39 gives gold (9998), 40–59 cash (9999), 60–79 the category table and
            // 80–99 a random material id from 1101 to 1107.
            int nSpecialItem = Random.Range(0, 100);
            if (nSpecialItem < 40)
            {
                nItemId = 9998;
            }
            else if (nSpecialItem < 60)
            {
                nItemId = 9999;
            }
            else if (nSpecialItem < 80)
            {
                // Category: 0–19 material, 20–49 magazine, 50–69 consumable, 70–84 grenade and
                // 85–94 weapon. 95–99 matches no branch, so the id stays 0 and nothing drops.
                int nCategoryItem = Random.Range(0, 100);

                //탄약 드롭.
                if (nCategoryItem < 20)
                {
                    nItemId = Random.Range(0, 7) + 1101;
                }
                else if (nCategoryItem < 50)
                {
                    // A roll of 0–1 leaves the id 0 (no drop), 2–6 gives 1201, 7–8 gives 1202 and
                    // 9 gives 1203.
                    int nAmmoTypeItem = Random.Range(0, 10);
                    if (nAmmoTypeItem < 2)
                    {
                        nItemId = 0;
                    }
                    else if (nAmmoTypeItem < 7)
                    {
                        nItemId = 1201;
                    }
                    else if (nAmmoTypeItem < 9)
                    {
                        nItemId = 1202;
                    }
                    else
                    {
                        nItemId = 1203;
                    }
                }
                else if (nCategoryItem < 70)
                {
                    // The roll is 0–8: 0–4 gives 1302, 5–7 gives 1303 and 8 gives 1304.
                    int nConsumeTypeItem = Random.Range(0, 9);
                    if (nConsumeTypeItem < 5)
                    {
                        nItemId = 1302;
                    }
                    else if (nConsumeTypeItem < 8)
                    {
                        nItemId = 1303;
                    }
                    else
                    {
                        nItemId = 1304;
                    }
                }
                else if (nCategoryItem < 85)
                {
                    nItemId = 1501;
                }
                else if (nCategoryItem < 95)
                {
                    // Weapon family odds out of 25: pistol 10, shotgun 5, assault rifle 01 2,
                    // assault rifle 02 2, submachine gun 3, rifle 2, sniper rifle 1. A second roll
                    // then picks the model id within the family.
                    int nTypeItem = Random.Range(0, 25);
                    if (nTypeItem < 10)
                    {
                        int nPistolItem = Random.Range(0, 100);
                        if (nPistolItem < 35)
                        {
                            nItemId = 2001;
                        }
                        else if (nPistolItem < 60)
                        {
                            nItemId = 2002;
                        }
                        else if (nPistolItem < 80)
                        {
                            nItemId = 2003;
                        }
                        else if (nPistolItem < 90)
                        {
                            nItemId = 2004;
                        }
                        else
                        {
                            nItemId = 2005;
                        }
                    }
                    else if (nTypeItem < 15)
                    {
                        int nShotgunItem = Random.Range(0, 100);
                        if (nShotgunItem < 50)
                        {
                            nItemId = 2101;
                        }
                        else if (nShotgunItem < 80)
                        {
                            nItemId = 2102;
                        }
                        else
                        {
                            nItemId = 2103;
                        }
                    }
                    else if (nTypeItem < 17)
                    {
                        int nAssultRifleItem01 = Random.Range(0, 100);
                        if (nAssultRifleItem01 < 40)
                        {
                            nItemId = 2201;
                        }
                        else if (nAssultRifleItem01 < 75)
                        {
                            nItemId = 2202;
                        }
                        else
                        {
                            nItemId = 2203;
                        }
                    }
                    else if (nTypeItem < 19)
                    {
                        int nAssultRifleItem02 = Random.Range(0, 100);
                        if (nAssultRifleItem02 < 40)
                        {
                            nItemId = 2301;
                        }
                        else if (nAssultRifleItem02 < 75)
                        {
                            nItemId = 2302;
                        }
                        else
                        {
                            nItemId = 2303;
                        }
                    }
                    else if (nTypeItem < 22)
                    {
                        int nSubMachineGunItem = Random.Range(0, 100);
                        if (nSubMachineGunItem < 40)
                        {
                            nItemId = 2401;
                        }
                        else if (nSubMachineGunItem < 75)
                        {
                            nItemId = 2402;
                        }
                        else
                        {
                            nItemId = 2403;
                        }
                    }
                    else if (nTypeItem < 24)
                    {
                        int nRifleItem = Random.Range(0, 100);
                        if (nRifleItem < 70)
                        {
                            nItemId = 2501;
                        }
                        else
                        {
                            nItemId = 2502;
                        }
                    }
                    else
                    {
                        int nSniperRifleItem = Random.Range(0, 100);
                        if (nSniperRifleItem < 70)
                        {
                            nItemId = 2503;
                        }
                        else
                        {
                            nItemId = 2504;
                        }
                    }
                }
            }
            else if (nSpecialItem < 100)
            {
                nItemId = Random.Range(0, 7) + 1101;
            }
        }

        GameObject obj = null;
        string strName = string.Empty;
        // An id of 0 means no drop.
        if (nItemId > 0)
        {
            if (nItemId == 9998)
            {
                strName = "Items_Gold";
            }
            else if (nItemId == 9999)
            {
                strName = "Items_Cash";
            }
            else if (nItemId >= 1001 && nItemId <= 1005)
            {
                strName = "Items_Ammo";
            }
            else if (nItemId == 1101)
            {
                strName = "Mat_Pistol";
            }
            else if (nItemId == 1102)
            {
                strName = "Mat_Shotgun";
            }
            else if (nItemId == 1103)
            {
                strName = "Mat_AssultRifle01";
            }
            else if (nItemId == 1104)
            {
                strName = "Mat_AssultRifle02";
            }
            else if (nItemId == 1105)
            {
                strName = "Mat_SubMachineGun";
            }
            else if (nItemId == 1106)
            {
                strName = "Mat_Rifle";
            }
            else if (nItemId == 1107)
            {
                strName = "Mat_SniperRifle";
            }

            else if (nItemId >= 1201 && nItemId <= 1203)
            {
                strName = "Items_Magarzine";
            }

            else if (nItemId == 1301)
            {
                strName = "Items_EneryBar";
            }
            else if (nItemId == 1302)
            {
                strName = "Items_Pills";
            }
            else if (nItemId == 1303)
            {
                strName = "Items_HealthPack";
            }
            else if (nItemId == 1304)
            {
                strName = "Items_MedicBox";
            }
            else if (nItemId == 1501)
            {
                strName = "Items_Grenade";
            }

            else if (nItemId >= 2001 && nItemId <= 2005)
            {
                strName = "Weapon_Pistol";
            }
            else if (nItemId >= 2101 && nItemId <= 2103)
            {
                strName = "Weapon_Shotgun";
            }
            else if (nItemId >= 2201 && nItemId <= 2203)
            {
                strName = "Weapon_AssultRifle01";
            }
            else if (nItemId >= 2301 && nItemId <= 2303)
            {
                strName = "Weapon_AssultRifle02";
            }
            else if (nItemId >= 2401 && nItemId <= 2403)
            {
                strName = "Weapon_SubMachineGun";
            }
            else if (nItemId >= 2501 && nItemId <= 2502)
            {
                strName = "Weapon_Rifle";
            }
            else if (nItemId >= 2503 && nItemId <= 2504)
            {
                strName = "Weapon_SniperRifle";
            }

            // Prefabs are loaded by name from the Item resources folder and placed 1 unit above
            // the death position.
            obj = GameObject.Instantiate(Resources.Load("Item/" + strName)) as GameObject;
            obj.transform.position = vecPos;
            obj.transform.position += new Vector3(0.0f, 1.0f, 0.0f);

            // Materials keep the prefab scale and the normal drop sound. Ids 2001–8999, which are
            // the weapons, get scale 1, a muzzle effect as a child and the weapon drop sound.
            // Everything else, such as gold, cash, magazines, consumables and grenades, is scaled
            // to 2.5.
            if (nItemId >= 1101 && nItemId <= 1107)
            {
                SoundManager.Instance.PlayAudioItemDrop();
            }
            else if(nItemId >= 2001 && nItemId < 9000)
            {
                obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                GameObject muzzle = GameObject.Instantiate(Resources.Load("Effect/vulcan_muzzle")) as GameObject;
                muzzle.transform.position = obj.transform.position;
                muzzle.transform.parent = obj.transform;
                SoundManager.Instance.PlayAudioItemDropWeapon();
            }
            else
            {
                obj.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
                SoundManager.Instance.PlayAudioItemDrop();
            }
            // The spawned item is told its id, so one prefab such as Weapon_Pistol can stand for
            // several models.
            obj.GetComponent<DropItemManager>().SetDropItem(nItemId);
        }
    }

    /// <summary>
    /// 충돌 처리.
    /// </summary>
    /// <param name="col"></param>
    void OnCollisionEnter(Collision col)
    {
        // A dead player starts eating once: the eating clip plays looped, the collider is turned
        // off and vertical motion is frozen. A live player starts a lunge, unless one is already
        // in progress.
        if (col.gameObject.tag == "Player")
        {
            if (col.gameObject.GetComponent<PlayerControl>().IsDead())
            {
                if (!m_bEating)
                {
                    m_bEating = true;
                    AnimationPlayFade("Zombie_Eating");
                    SoundManager.Instance.PlayAudioClip(m_acMonsterEat, true);
                    m_Collider.enabled = false;
                    m_Rigibody.constraints = RigidbodyConstraints.FreezePositionY;
                }
            }
            else
            {
                if (!m_bAttack)
                {
                    m_bAttack = true;
                    m_bMove = false;
                    m_nAttackFlag = 0;
                    // Kinematic, so physics does not push the zombie during the scripted lunge;
                    // phase 2 of UpdateAttack clears it.
                    m_Rigibody.isKinematic = true;
                    if (m_eClass == MONSTER_CLASS.e_NORMAL)
                    {
                        AnimationPlayFade("Zombie_Walk");
                    }
                    else if (m_eClass == MONSTER_CLASS.e_BOOMER)
                    {
                        // Boomers have a 50% chance to spit, but only if they have not spat yet. A
                        // spit places the poison effect 2 units up facing the zombie's yaw, starts
                        // the poison timer and asks the GameControl on the Main Camera to spawn
                        // normal zombies. Otherwise they play Attack_03.
                        int nBoomerRand = Random.Range(0, 100);
                        if (nBoomerRand < 50)
                        {
                            if (!m_bPoison)
                            {
                                AnimationPlayFade("Zombie_Walk");

                                GameObject pPoison = GameObject.Instantiate(Resources.Load("Effect/BlindPosion_Green")) as GameObject;
                                pPoison.transform.position = new Vector3(transform.position.x, transform.position.y + 2.0f, transform.position.z);
                                pPoison.transform.rotation = Quaternion.Euler(new Vector3(0.0f, transform.rotation.eulerAngles.y, 0.0f));

                                SoundManager.Instance.PlayZombieAttackSound(m_eMonsterSoundType, 0);

                                m_fPoisonTime = 0.0f;
                                m_bPoisonEnd = false;
                                m_bPoison = true;

                                GameControl gameControl = GameObject.Find("Main Camera").GetComponent<GameControl>();
                                if (gameControl)
                                {
                                    gameControl.SpawnNormalZombies(10, 10.0f);
                                }
                            }
                            else
                            {
                                AnimationPlayFade("Attack_03");
                            }
                        }
                        else
                        {
                            AnimationPlayFade("Attack_03");
                        }
                    }
                    else if (m_eClass == MONSTER_CLASS.e_TANK)
                    {
                        // Tank attacks: 0–40 plays Attack_01 (41%), 41–70 Attack_02 (30%) and
                        // 71–99 Attack_03 (29%).
                        int nAttackType = Random.Range(0, 100);
                        if (nAttackType <= 40)
                        {
                            AnimationPlayFade("Attack_01");
                        }
                        else if (nAttackType <= 70)
                        {
                            AnimationPlayFade("Attack_02");
                        }
                        else
                        {
                            AnimationPlayFade("Attack_03");
                        }
                    }

                    //몬스터 공격 사운드.
                    int nSoundRand = Random.Range(0, 12);
                    // Rolls 0–11 and plays on 0–8. A spitting boomer can play two attack sounds,
                    // index 0 and this one.
                    if (nSoundRand <= 8)
                    {
                        SoundManager.Instance.PlayZombieAttackSound(m_eMonsterSoundType, nSoundRand);
                    }
                }
            }
        }
        else
        {
            // Bullet and grenade contacts are ignored. Any other collider starts collision
            // recovery once per episode and steps the zombie back 0.15 units.
            if (col.gameObject.tag == "Bullet")
            {
            }
            else if (col.gameObject.tag == "Grenade")
            {
            }
            else
            {
                if (m_bCollision == false)
                {
                    m_bCollision = true;
                    m_fCollisionTime = 0.0f;
                    transform.Translate((Vector3.back) * 0.15f);
                }
            }
        }
    }

    /// <summary>
    /// 충돌 처리.
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter(Collider col)
    {
        // Works like OnCollisionEnter, except that touching a live player starts no attack; only a
        // dead player or an obstacle has an effect.
        if (col.gameObject.tag == "Player")
        {
            if (col.gameObject.GetComponent<PlayerControl>().IsDead())
            {
                if (!m_bEating)
                {
                    m_bEating = true;
                    AnimationPlayFade("Zombie_Eating");
                    SoundManager.Instance.PlayAudioClip(m_acMonsterEat, true);
                    m_Collider.enabled = false;
                    m_Rigibody.constraints = RigidbodyConstraints.FreezePositionY;
                }
            }
        }
        else
        {
            if (col.gameObject.tag == "Bullet")
            {
            }
            else if (col.gameObject.tag == "Grenade")
            {
            }
            else
            {
                if (m_bCollision == false)
                {
                    m_bCollision = true;
                    m_fCollisionTime = 0.0f;
                    transform.Translate((Vector3.back) * 0.15f);
                }
            }
        }
    }

    public bool IsDead()
    {
        return m_bDead;
    }

    public bool IsAttack()
    {
        return m_bAttack;
    }

    public bool IsPoison()
    {
        return m_bPoison;
    }

    /// <summary>
    /// Clearing the flag lets a boomer spit again on its next hit, and the spit restarts the poison
    /// timer.
    /// </summary>
    public void SetPoison(bool bSet)
    {
        m_bPoison = bSet;
    }

    /// <summary>
    /// Current lunge phase, 0–2. It is 0 both before an attack and after one has finished.
    /// </summary>
    public int GetAttackFlag()
    {
        return m_nAttackFlag;
    }
}
