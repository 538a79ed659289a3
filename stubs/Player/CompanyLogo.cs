// Stands in for the CompanyLogo scene's missing logo animation: after a moment it opens the title, as the animation's end did.
using UnityEngine;

public class CompanyLogo : MonoBehaviour
{
	float m_fTime;

	void Update()
	{
		m_fTime += Time.deltaTime;
		if (m_fTime > 2.0f)
		{
			m_fTime = float.MinValue;
			Application.LoadLevel("Title");
		}
	}
}
