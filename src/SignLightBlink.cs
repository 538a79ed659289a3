/*
 * Pulses the Light's intensity between 0.5 and 1.5 at 2 per second, half a second each way. It
 * starts at 0 and snaps to 0.5 on the first frame.
 */
using UnityEngine;

public class SignLightBlink : MonoBehaviour
{
	Light m_Light;

	float m_fBright;
	bool m_bBlink;

	void Start ()
	{
		m_Light = GetComponent<Light>();
	}
	
	void Update ()
	{
		if( m_bBlink == false)
		{
			m_fBright -= Time.deltaTime * 2.0f;
			if( m_fBright <= 0.5f)
			{
				m_fBright = 0.5f;
				m_bBlink = true;
			}
		}
		else if ( m_bBlink == true)
		{
			m_fBright += Time.deltaTime * 2.0f;
			if( m_fBright >= 1.5f)
			{
				m_fBright = 1.5f;
				m_bBlink = false;
			}
		}

		m_Light.intensity = m_fBright;
	}
}
