using UnityEngine;

/// <summary>
/// An item a dead zombie dropped (every Item/... prefab). When the player touches it, it hands the
/// item on and destroys itself: gold and cash join the run's totals (paid out by the result screen),
/// ammo refills the weapons, materials and weapons go to the account, usable items to a free slot.
/// An item that cannot be taken is destroyed with the destroy sound.
/// </summary>
public class DropItemManager : MonoBehaviour
{
    int m_nItemID;

    public void SetDropItem(int nItemID)
    {
        m_nItemID = nItemID;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag != "Player")
            return;

        GameControl control = GameObject.Find("Main Camera").GetComponent<GameControl>();
        bool bPickup = true;
        string strMessage;

        if (m_nItemID == 9998)
        {
            DataManager.Instance.m_nGold += 100;
            strMessage = "100 Golds";
        }
        else if (m_nItemID == 9999)
        {
            DataManager.Instance.m_nFreeCash += 10;
            strMessage = "10 Cash-Point";
        }
        else
        {
            ITEM_TYPE eType = DataManager.Instance.GetItemData().GetType(m_nItemID);
            if (eType == ITEM_TYPE.e_AMMO)
                control.SetAmmoBox();
            else if (eType == ITEM_TYPE.e_ENCHANT)
                DataManager.Instance.GetAccount().AddInvenItem(m_nItemID);
            else if (eType == ITEM_TYPE.e_WEAPON)
                bPickup = DataManager.Instance.GetAccount().AddInvenWeapon(m_nItemID, 0);
            else
                bPickup = control.SetEquipDropItem(m_nItemID);

            if (DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
                strMessage = DataManager.Instance.GetItemData().GetNameKr(m_nItemID);
            else
                strMessage = DataManager.Instance.GetItemData().GetName(m_nItemID);
        }

        if (bPickup)
        {
            control.SetInstanceMessage(strMessage);
            SoundManager.Instance.PlayAudioItemPickup();
        }
        else
        {
            SoundManager.Instance.PlayAudioItemDestroy();
        }

        Destroy(gameObject);
    }
}
