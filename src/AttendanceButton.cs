using UnityEngine;

/// <summary>
/// Row of the attendance screen: shows a day label, the item name and icon, and a check mark, and
/// can be locked. Array slots are fixed by convention: labels [0] day and [1] item name; sprites
/// [0] button, [1] item and [2] check.
/// </summary>
public class AttendanceButton : MonoBehaviour {

    private UIButton m_Button;
    private BoxCollider m_Collider;

    private UILabel[] m_ItemLabel = new UILabel[2];                     // [0] : 일차, [1] : 아이템명 (총 2개)
    private UISprite[] m_ItemSprite = new UISprite[3];          // [0] : 버튼 이미지, [1] : 아이템 이미지, [2] : 출석체크

    void Start () {

    }

    /// <summary>
    /// The setters index the arrays directly, so this must run before they are called if Update has
    /// not yet filled the references.
    /// </summary>
    public void InitComponent()
    {
        m_Button = GetComponent<UIButton>();
        m_Collider = GetComponent<BoxCollider>();

        // These calls replace the preallocated arrays, so each slot's meaning depends on the child
        // order in the hierarchy.
        m_ItemLabel = GetComponentsInChildren<UILabel>();
        m_ItemSprite = GetComponentsInChildren<UISprite>();
    }

    void Update ()
    {
        if (!m_Button)
            m_Button = GetComponent<UIButton>();
        if (!m_Collider)
            m_Collider = GetComponent<BoxCollider>();

        for (int i = 0; i < 2; i++)
        {
            // A missing entry re-fetches the whole array rather than the single slot.
            if (!m_ItemLabel[i])
                m_ItemLabel = GetComponentsInChildren<UILabel>();
        }

        for (int i = 0; i < 3; i++)
        {
            if (!m_ItemSprite[i])
                m_ItemSprite = GetComponentsInChildren<UISprite>();
        }
    }

    /// <summary>
    /// 버튼 아이템 네임 함수
    /// </summary>
    /// <param name="strName">출력할 아이템 명</param>
    public void SetItemName(string strName)
    {
        m_ItemLabel[1].text = strName;
    }  

    /// <summary>
    /// 버튼 아이템 이미지 함수
    /// </summary>
    /// <param name="strIcon">출력할 아이템 이미지</param>
    public void SetItemIcon(string strIcon)
    {
        m_ItemSprite[1].spriteName = strIcon;
    }

    /// <summary>
    /// 출석체크 함수
    /// </summary>
    public void SetAttendanceCheck(bool bCheck)
    {
        m_ItemSprite[2].enabled = bCheck;
    }

    /// <summary>
    /// 출석체크 버튼 함수
    /// </summary>
    /// <param name="bEnable">버튼 이벤트 처리 여부</param>
    public void SetEnableButton(bool bEnable)
    {
        if (bEnable == false)
        {
            // 버튼 이벤트 처리 여부 - false 일때 버튼 이미지 변경, [0] : 버튼 이미지(sprite)
            m_ItemSprite[0].spriteName = "ui_attendance_box_disable";
        }
        else if (bEnable == true)
        {
            // 버튼 이벤트 처리 여부 - true 일때 버튼 이미지 변경, [0] : 버튼 이미지(sprite)
            m_ItemSprite[0].spriteName = "ui_attendance_box";
        }

        // 버튼 이벤트 처리 여부
        m_Button.enabled = bEnable;
        // 버튼 이벤트 처리 여부
        m_Collider.enabled = bEnable;
    }
}
