/*
 * Builds a weapon shop list. Start runs InitItemList, which reads each weapon's name, picture and
 * price and passes them to AddItem. AddItem creates one filled prefab per weapon under this
 * object. The UIGrid then lays the entries out.
 */
using UnityEngine;

public class StoreWeaponItemAddList : MonoBehaviour
{
	private int m_nItemCount;

	// Use this for initialization
	void Start ()
	{
		InitItemList ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	private void InitItemList ()
	{
		int nTotalItemCount = DataManager.Instance.GetWeaponData ().GetItemCount ();
		
		// The loop index is a position, not an ID: GetID(i) turns it into the ID that the name,
		// picture and price lookups take.
		for (int i = 0; i < nTotalItemCount; i++) {
			int nID = DataManager.Instance.GetWeaponData ().GetID (i);
			string strName = DataManager.Instance.GetWeaponData ().GetName (nID);
			string strPicture = DataManager.Instance.GetWeaponData ().GetPicture (nID);
			int nPrice = DataManager.Instance.GetWeaponData ().GetPrice (nID);
			bool bCash = false;

			AddItem (strName, strPicture, nPrice, bCash);
		}
		
		GetComponent<UIGrid> ().Reposition ();
	}
	
	private void AddItem (string strName, string strPic, int nPrice, bool bCash = false)
	{
		// Each new entry starts 340 units to the right of the one before, e.g. the third (count 2)
		// at x = -60 + 2 * 340 = 620, until Reposition rearranges them.
		GameObject obj = Instantiate (Resources.Load ("UI/Lobby/BuyWeaponItem"), new Vector3 (-60 + m_nItemCount * 340, 0f, 0f), Quaternion.identity) as GameObject;
		obj.transform.parent = transform;
		obj.transform.localScale = new Vector3 (1f, 1f, 1f);
		
		UILabel[] Label = obj.GetComponentsInChildren<UILabel> ();
		
		// Labels and sprites are picked by their order among the prefab's children, so label 1
		// keeps whatever text the prefab gives it.
		Label [0].text = strName;
		Label [2].text = nPrice.ToString ();
		
		UISprite[] sprite = obj.GetComponentsInChildren<UISprite> ();
		
		sprite [0].spriteName = "Gun_" + strPic;
		
		if (bCash)
			sprite [1].spriteName = "ui_cash";
		else
			sprite [1].spriteName = "ui_gold";
		
		UIButton button = obj.GetComponentInChildren<UIButton> ();
		button.GetComponent<UIButtonMessage> ().target = GameObject.Find ("UI Root");
		
		button.name = "ib_" + strName;

		m_nItemCount++;
	}
}
