/*
 * A short-lived punch hit volume that destroys its own object about 0.1 seconds after it starts.
 * Any Enemy it collides with in that time is pushed back, takes 4 to 9 punch damage, and plays one
 * of four hit sounds.
 */
using UnityEngine;

public class PunchController : MonoBehaviour
{
    float m_fLifeTime = 0.1f;

    private AudioClip[] m_acHit = new AudioClip[4];

    // Use this for initialization
    void Start()
    {
        m_acHit[0] = SoundManager.Instance.LoadAudioClip("Sound/weapon/punch_hit_1");
        m_acHit[1] = SoundManager.Instance.LoadAudioClip("Sound/weapon/punch_hit_2");
        m_acHit[2] = SoundManager.Instance.LoadAudioClip("Sound/weapon/punch_hit_3");
        m_acHit[3] = SoundManager.Instance.LoadAudioClip("Sound/weapon/punch_hit_4");
    }

    // Update is called once per frame
    void Update()
    {
        m_fLifeTime -= Time.deltaTime;
        if (m_fLifeTime <= 0f)
        {
            m_fLifeTime = 0f;
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            // Translate uses the enemy's local space by default, so this moves it one unit along
            // its own backward axis.
            col.transform.Translate(Vector3.back);

            int nPunchDamage = Random.Range(4, 10);
            col.gameObject.GetComponent<ZombieManager>().SetPunchDamage(nPunchDamage);

            int nSound = Random.Range(0, 4);
            SoundManager.Instance.PlayAudioClip(m_acHit[nSound]);
        }
    }
}
