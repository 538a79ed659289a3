/*
 * Fills a ranking panel from DataManager's rank table for the selected rank type. The first entry
 * is written into the fixed m_objRankOnPlayer row. Each later entry gets a newly instantiated row
 * prefab parented under this object and recorded in m_objRankList at the m_nItemCount cursor.
 * RemoveAllList destroys the children and resets that cursor, so call it before refilling.
 */
using UnityEngine;

public class RankUserAddList : MonoBehaviour
{
	public GameObject m_objRankOnPlayer;

	/// <summary>
	/// Fixed capacity of Contents.MAX_RANK (50); AddUserList writes at m_nItemCount without a bound check, so a 51st
	/// row throws IndexOutOfRangeException.
	/// </summary>
	private GameObject[] m_objRankList = new GameObject[Contents.MAX_RANK];
	/// <summary>
	/// Next free slot in m_objRankList; AddUserList appends here and only RemoveAllList sets it
	/// back to zero.
	/// </summary>
	private int m_nItemCount;

	void Start ()
	{

	}

	void Update ()
	{
	}

	public void SetRankUserList()
	{
		// 랭킹 정보들을 노드에 등록
		// 1위 유저가 본인일수도 있으니 이 상황일때는 Rank On Player 에 등록하고 아닐때는 리스트에 추가함
		int nRankType = (int)DataManager.Instance.m_eRankType;

		// Only the first m_RankLength entries for this rank type are read; zero fills nothing.
		int nListCount = DataManager.Instance.m_RankLength[nRankType];

		for ( int i = 0; i < nListCount; ++i )
		{
			string strName	 = DataManager.Instance.m_RankList[nRankType, i].strRankName;
			int nLevel		 = DataManager.Instance.m_RankList[nRankType, i].nRankLv;
			int nCharType	 = DataManager.Instance.m_RankList[nRankType, i].nRankChar;
			int nScore		 = DataManager.Instance.m_RankList[nRankType, i].nRankScore;
			int nKill		 = DataManager.Instance.m_RankList[nRankType, i].nRankKill;
			int nTime		 = DataManager.Instance.m_RankList[nRankType, i].nRankTime;
			int nRank		= DataManager.Instance.m_RankList[nRankType, i].nRank;


                    /// 첫번째
			if ( i == 0 )
			{

				SetRankOnPlayer( strName, nRank, nCharType, nLevel, nScore, nKill, nTime );
			}
                    /// 나머지
			else
			{
				// The loop index i, not the stored nRank, becomes the displayed rank and the row
				// position, so entry 1 shows as "1." at the top of the list.
				AddUserList( strName, (i), nCharType, nLevel, nScore, nKill, nTime );
			}
		}
	}

	void AddUserList( string strName, int nIndex, int nCharType, int nLevel, int nScore, int nKill, int nTime)
	{
			// 캐릭터에 따른 프리팹과, 사진스프라이트를 입히기
		GameObject objRankItem = (GameObject)Instantiate( Resources.Load ( "UI/Lobby/RankOnPlayer") , new Vector3(0,0,0), Quaternion.identity);

		objRankItem.transform.parent		= transform;
		// Rows step 60 units down: index 1 sits at y 0 and index 3 at y -120.
		objRankItem.transform.localPosition = new Vector3(-60.0f, (nIndex - 1) * -60 );
		objRankItem.transform.localScale	= new Vector3(1,1,1);
				
		string strFace = string.Empty;
		// Character types outside 0 to 3 leave strFace empty.
		if ( nCharType == 0 )
		{
			strFace = "ui_face_02";
		}
		else if ( nCharType == 1 )
		{
			strFace = "ui_face_03";
		}
		else if ( nCharType == 2 )
		{
			strFace = "ui_face_01";
		}
		else if ( nCharType == 3 )
		{
			strFace = "ui_face_00";
		}

		// Label indices depend on the prefab's child order, so the prefab needs at least six
		// UILabels and two UISprites.
		UILabel[] pLabel = objRankItem.GetComponentsInChildren<UILabel>();
		pLabel[0].text	= "Lv." + nLevel.ToString();
		pLabel[1].text	= strName;
		pLabel[2].text	= nScore.ToString();
		pLabel[3].text	= nKill.ToString();
		pLabel[4].text	= nTime.ToString();
		pLabel[5].text	= nIndex.ToString() + ".";

		UISprite[] pSprite = objRankItem.GetComponentsInChildren<UISprite>();

		// The second sprite found gets the face, and the first is left as it is.
		pSprite[1].spriteName = strFace;

		m_objRankList[m_nItemCount] = objRankItem;

		m_nItemCount ++;
	}

	void SetRankOnPlayer( string strName, int nRank, int nCharType, int nLevel, int nScore, int nKill, int nTime )
	{
			string strFace = string.Empty;
		if ( nCharType == 0 )
		{
			strFace = "ui_face_02";
		}
		else if ( nCharType == 1 )
		{
			strFace = "ui_face_03";
		}
		else if ( nCharType == 2 )
		{
			strFace = "ui_face_01";
		}
		else if ( nCharType == 3 )
		{
			strFace = "ui_face_00";
		}

		UILabel[] pLabel = m_objRankOnPlayer.GetComponentsInChildren<UILabel>();		
		pLabel[0].text	= "Lv." + nLevel.ToString();
		pLabel[1].text	= strName;
		pLabel[2].text	= nScore.ToString();
		pLabel[3].text	= nKill.ToString();
		pLabel[4].text	= nTime.ToString();
		pLabel[5].text	= nRank.ToString() + ".";

		// Here the first sprite found gets the face, unlike in AddUserList.
		UISprite pSprite = m_objRankOnPlayer.GetComponentInChildren<UISprite>();
		pSprite.spriteName = strFace;
	}

	public void RemoveAllList()
	{
		for( int i = 0; i <  transform.childCount; i++ )
		{
			NGUITools.DestroyImmediate(transform.GetChild(i).gameObject);
		}

		UIGrid stGrid = GetComponent<UIGrid>();
		NGUITools.DestroyChildren( stGrid.transform );
		stGrid.transform.DetachChildren();

		// Resetting the cursor makes the next fill start writing at slot 0.
		m_nItemCount = 0;
		
	}

	public int GetListCount ()
	{
		// Counts the current children of this transform, not m_nItemCount.
		return transform.childCount;
	}
}
