/*
 * Runs a thrown grenade: Start pushes it forward, flags the grenade as in use and plays a first
 * beep. UpdateBombTimer counts up and queues one beep per threshold, with the beeps coming faster
 * toward the end. After 4 seconds it explodes once, spawning the effect and enlarging the
 * collider. UpdateBomb destroys the object 0.1 s later. Only during that window do contacts with
 * Enemy-tagged objects apply bomb damage.
 */
using UnityEngine;

public class GrenadeController : MonoBehaviour
{
	private SphereCollider m_pCollider;
	private Rigidbody m_pRigibody;
	
	private float m_fBombTimer = 0f;
	private bool m_bBombTimer = true;
	
	/// <summary>
	/// One flag per beep threshold, index 0 for 0.5 s up to 14 for 3.875 s, so each beep is queued
	/// only once.
	/// </summary>
	private bool[] m_bBeep = new bool[15];
	private bool m_bBeepSnd;
	
	private bool m_bBomb;
	private float m_fBombCount;
	
	private AudioClip m_acBeep;
	private AudioClip m_acBomb;

	// Use this for initialization
	void Start ()
	{
		m_pCollider = this.GetComponent<SphereCollider>();
		m_pRigibody = this.GetComponent<Rigidbody>();
		
		for( int nCount = 0; nCount < 15; nCount++ )
		{
			m_bBeep[nCount] = false;
		}
	
		DataManager.Instance.m_bUsedGrenade = true;
		
		m_acBeep = SoundManager.Instance.LoadAudioClip( "Sound/weapon/bomb_beep" );
		m_acBomb = SoundManager.Instance.LoadAudioClip( "Sound/weapon/bomb_explode" );
		
		SoundManager.Instance.PlayAudioClip( m_acBeep, false );
		
		m_pRigibody.AddForce( this.transform.forward * 850 );
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The beep runs before the timer, so a beep the timer queues plays on the next frame.
		UpdateBeepSound();
		UpdateBomb();
		UpdateBombTimer();
	}
	
	void UpdateBomb()
	{
		if( !m_bBomb ) return;
		
		m_fBombCount += Time.deltaTime;
		
		if( m_fBombCount > 0.1f )
		{
			Destroy( this.gameObject );
		}
	}
	
	void UpdateBeepSound()
	{
		if( !m_bBeepSnd ) return;
		
		SoundManager.Instance.PlayAudioClip( m_acBeep, false );
		
		m_bBeepSnd = false;
	}
	
	void UpdateBombTimer()
	{
		if( !m_bBombTimer ) return;
		
		m_fBombTimer += Time.deltaTime;
		
		// Past 4 s the blast happens once: the timer stops, m_bBomb starts the destroy countdown,
		// and the in-use flag is cleared.
		if( m_fBombTimer > 4f )
		{
			m_bBombTimer = false;
			m_bBomb = true;
			
			SoundManager.Instance.PlayAudioClip( m_acBomb, false );
			 
			GameObject obj = Instantiate( Resources.Load("Effect/BombExplosion") ) as GameObject;
			
			obj.transform.position = this.transform.position;
			
			// The larger radius and kinematic body hold the grenade still while enemies come into
			// contact with its collider in the 0.1 s before UpdateBomb removes it.
			m_pCollider.radius = 7f;
			
			m_pRigibody.isKinematic = true;
			
			DataManager.Instance.m_bUsedGrenade = false;
		}
		else if( m_fBombTimer > 3.875f )
		{
			if( !m_bBeep[14] )
			{
				m_bBeep[14] = true;
				m_bBeepSnd = true;
			}
		}
		else if( m_fBombTimer > 3.75f )
		{
			if( !m_bBeep[13] )
			{
				m_bBeep[13] = true;
				m_bBeepSnd = true;
			}
		}
		else if( m_fBombTimer > 3.625f )
		{
			if( !m_bBeep[12] )
			{
				m_bBeep[12] = true;
				m_bBeepSnd = true;
			}
		}
		else if( m_fBombTimer > 3.5f )
		{
			if( !m_bBeep[11] )
			{
				m_bBeep[11] = true;
				m_bBeepSnd = true;
			}
		}
		else if( m_fBombTimer > 3.375f )
		{
			if( !m_bBeep[10] )
			{
				m_bBeep[10] = true;
				m_bBeepSnd = true;
			}
		}
		else if( m_fBombTimer > 3.25f )
		{
			if( !m_bBeep[9] )
			{
				m_bBeep[9] = true;
				m_bBeepSnd = true;
			}
		}
		else if( m_fBombTimer > 3.125f )
		{
			if( !m_bBeep[8] )
			{
				m_bBeep[8] = true;
				m_bBeepSnd = true;
			}
		}
		else if( m_fBombTimer > 3f )
		{
			if( !m_bBeep[7] )
			{
				m_bBeep[7] = true;
				m_bBeepSnd = true;
			}
		}
		else if( m_fBombTimer > 2.75f )
		{
			if( !m_bBeep[6] )
			{
				m_bBeep[6] = true;
				m_bBeepSnd = true;
			}
		}
		else if( m_fBombTimer > 2.5f )
		{
			if( !m_bBeep[5] )
			{
				m_bBeep[5] = true;
				m_bBeepSnd = true;
			}
		}
		else if( m_fBombTimer > 2.25f )
		{
			if( !m_bBeep[4] )
			{
				m_bBeep[4] = true;
				m_bBeepSnd = true;
			}
		}
		else if( m_fBombTimer > 2f )
		{
			if( !m_bBeep[3] )
			{
				m_bBeep[3] = true;
				m_bBeepSnd = true;
			}
		}
		else if( m_fBombTimer > 1.5f )
		{
			if( !m_bBeep[2] )
			{
				m_bBeep[2] = true;
				m_bBeepSnd = true;
			}
		}
		else if( m_fBombTimer > 1f )
		{
			if( !m_bBeep[1] )
			{
				m_bBeep[1] = true;
				m_bBeepSnd = true;
			}
		}
		else if( m_fBombTimer > 0.5f )
		{
			if( !m_bBeep[0] )
			{
				m_bBeep[0] = true;
				m_bBeepSnd = true;
			}
		}
	}
	
	void OnTriggerEnter( Collider col )
	{
		// Only contacts reported after the blast count; Enemy-tagged objects take damage through
		// their ZombieManager.
		if( !m_bBomb ) return;
		
		if( col.gameObject.tag == "Enemy" )
		{
			print( "damage zombies" );
			
			col.gameObject.GetComponent<ZombieManager>().SetBombDamage();
		}
	}
	void OnCollisionEnter( Collision col )
	{
		if( !m_bBomb ) return;
		
		if( col.gameObject.tag == "Enemy" )
		{
			col.gameObject.GetComponent<ZombieManager>().SetBombDamage();
		}
	}
}
