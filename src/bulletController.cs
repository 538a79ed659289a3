/*
 * A projectile that flies straight ahead and reacts to what it hits. On spawn it either takes a
 * random aim spread from its accuracy or, for shotguns, a hidden wide sphere collider. Each frame
 * it moves, ages and, for shotguns, shrinks that collider. Collisions report accuracy and pierce
 * count to zombies or trigger vehicle alarms.
 */
using UnityEngine;

public class bulletController : MonoBehaviour {

	public BulletType m_eType;
	public float totalTime;
	private MeshRenderer m_Renderer;
	private SphereCollider m_Collider;
	private int m_nAccurate = 100;
	private float bulletColCenter;
	private int m_nHitPiecedCount;

	private bool m_bAimMove;

	// Use this for initialization
	void Start () 
	{
		// 백분율 에러율을 계산한다
		// 100이 완벽한 조준일때, 실제 값으로 계싼했을땐, 너무 적은 값이라
		// 일정 값을 다시 곱해서 만들어 준다.
		float fCalAccurateRate = (100f - m_nAccurate)/10f;

		// Shotgun bullets skip the spread rotation; their wide collider stands in for the spread.
		if(m_eType == BulletType.e_SHOTGUN)
		{
			m_Collider = GetComponent<SphereCollider>();
			m_Renderer = GetComponent<MeshRenderer>();
			m_Renderer.enabled = false;
			m_Collider.radius = 1.9f;
			m_Collider.center = new Vector3(0f , 8f, 1.4f);
			bulletColCenter = 1.4f;
		}
		else
		{
			float fRandHorizontalRate = 0f;
			float fRandVerticalRate = 0f;

			// Spread is (100 - accuracy) / 10 degrees: accuracy 80 gives ±2 degrees while aim
			// moves, ±1 otherwise. SetAccurate must run before Start.
			if(m_bAimMove)
			{
				fRandHorizontalRate = Random.Range(-fCalAccurateRate, fCalAccurateRate);
				fRandVerticalRate = Random.Range(-fCalAccurateRate, fCalAccurateRate);
			}
			else
			{
				fRandHorizontalRate = Random.Range(-fCalAccurateRate/2f, fCalAccurateRate/2f);
				fRandVerticalRate = Random.Range(-fCalAccurateRate/2f, fCalAccurateRate/2f);
			}
			transform.Rotate(new Vector3(fRandHorizontalRate, fRandVerticalRate, 0f));
		}
		DataManager.Instance.m_nFireCount++;
	}


	// Update is called once per frame
	void Update () 
	{
		totalTime += Time.deltaTime;

		// Bullets live at most 3 seconds, moving 50 units per second along local forward.
		if(totalTime >= 3f)
			Destroy(gameObject);
		transform.Translate(Vector3.forward * Time.deltaTime * 50f );

		// 탄 종류에 따른 Collider 업데이트
		UpdateBulletCol();
	}


	public void SetAccurate(int nRate)
	{
		m_nAccurate = nRate;
	}
	public int GetAccurate()
	{
		return m_nAccurate;
	}

	public void SetAimMove(bool bMove)
	{
		m_bAimMove = bMove;
	}

	void UpdateBulletCol()
	{
		if(m_eType == BulletType.e_SHOTGUN)
		{
			// The shotgun collider stays full size for 0.1 s, then shrinks 25 units per second. A
			// 1.9 radius reaches zero about 0.08 s later, destroying the bullet.
			if(totalTime <= 0.1f)
			{
				m_Collider.radius = 1.9f;
				m_Collider.center = new Vector3(0f, 8f, 1.4f);
			}
			else
			{
				m_Collider.radius -= Time.deltaTime * 25f;
				if(m_Collider.radius <= 0)
				{
					m_Collider.radius = 0;
					Destroy(gameObject);
				}
				
				bulletColCenter -= Time.deltaTime * 25f;
				if(bulletColCenter <= 0)
				{
					bulletColCenter = 0;
				}
				
				m_Collider.center = new Vector3(0, 0, bulletColCenter);
			}
		}
	}

	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag == "Enemy")
		{
			// Counts enemies hit; only sniper bullets survive a hit, so later targets receive a
			// higher count.
			m_nHitPiecedCount++;

			// 피격 이펙트
			GameObject go = Instantiate(Resources.Load("Effect/Hit_01")) as GameObject;
			go.transform.position = transform.position;
			
			col.gameObject.GetComponent<ZombieManager>().SetDamageRate(m_nAccurate);
			col.gameObject.GetComponent<ZombieManager>().SetDamage(m_nHitPiecedCount);
			
			if(m_eType != BulletType.e_SNIPER)
				Destroy(gameObject);
		}
		else if (col.gameObject.tag == "AlarmVehicles")
		{
			int nRand = Random.Range(0, 15);
			// Random.Range on ints excludes 15, so the alarm event fires with chance 2 in 15, and
			// only once.
			if(nRand <= 1)
			{
				if(DataManager.Instance.m_bVehicleAlarmEvent == false)
				{
					SoundManager.Instance.PlayAlarmSound(true, false);
					DataManager.Instance.m_bVehicleAlarmEvent = true;
				}
			}
			else
			{
				SoundManager.Instance.PlayAlarmSound(false, false);
			}
			Destroy(gameObject);
		}
		else
		{
			if(m_eType != BulletType.e_SHOTGUN)
			{
				GameObject go = Instantiate(Resources.Load("Effect/Hit_01")) as GameObject;
				go.transform.position = transform.position;
			}
			
			SoundManager.Instance.PlayAudioMissHit();
			Destroy(gameObject);
		}
	}
}
