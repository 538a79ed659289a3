/*
 * Pulses this renderer's material grey between 0.5 and 1.0 at 0.5 per second, one second each way.
 * Brightness starts at 0 and snaps to 0.5 on the first frame.
 */
using UnityEngine;

public class SignBlink : MonoBehaviour
{
	Material m_pMaterial;

	float m_fBright;
	bool m_bBlink;

	void Start ()
	{
		m_pMaterial = GetComponent<MeshRenderer>().material;
	}
	
	void Update ()
	{
		if( m_bBlink == false)
		{
			m_fBright -= Time.deltaTime * 0.5f;
			if( m_fBright <= 0.5f)
			{
				m_fBright = 0.5f;
				m_bBlink = true;
			}
		}
		else if ( m_bBlink == true)
		{
			m_fBright += Time.deltaTime * 0.5f;
			if( m_fBright >= 1.0f)
			{
				m_fBright = 1.0f;
				m_bBlink = false;
			}
		}

		m_pMaterial.color = new Color(m_fBright,m_fBright,m_fBright);
	}
}
