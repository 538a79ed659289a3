using UnityEngine;

/// <summary>
/// The damage number over a zombie (prefab UI/InGame/NGUI_Monster_Damage); ZombieManager places it
/// every frame and sets the number on each hit.
/// </summary>
public class MonsterDamageView : MonoBehaviour
{
    public UILabel m_lbDamage;

    public void SetDamage(int nDamage)
    {
        m_lbDamage.text = nDamage.ToString();
    }

    public void SetPosition(Vector3 vecPos)
    {
        transform.position = vecPos;
    }
}
