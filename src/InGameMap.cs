/*
 * Places the minimap player marker each frame from the Player-tagged object's world position,
 * looking it up again whenever the reference is missing. World z maps to marker x, and negated
 * world x maps to marker y, both scaled by 2.5.
 */
using UnityEngine;

public class InGameMap : MonoBehaviour
{
	public UISprite m_sprInGameMap;
	public UISprite m_sprPlayer;
	
	GameObject m_objPlayer;
	
	// Use this for initialization
	void Start ()
	{
		m_objPlayer = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( !m_objPlayer )
			m_objPlayer = GameObject.FindGameObjectWithTag("Player");
		if( !m_objPlayer )
			return;
		
		Vector3 pos = new Vector3( ( m_objPlayer.transform.position.z - 146.75f ) * 2.5f + 165f, ( -75.29f - m_objPlayer.transform.position.x ) * 2.5f - 155f, 0f );
		
		m_sprPlayer.transform.localPosition = pos;
	}
}
