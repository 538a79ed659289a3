// Stands in for NGUI (global namespace): widgets that hold their values, UIGrid, UIScrollView, UIButtonMessage, UICamera, NGUITools.
using System.Linq;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	float m_fAlpha = 1f;
	public virtual float alpha { get { return m_fAlpha; } set { m_fAlpha = value; } }
}

public class UIWidget : UIRect
{
	public Color color { get; set; } = Color.white;
	public override float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
	public int width { get; set; } = 100;
	public int height { get; set; } = 100;
}

public abstract class UIBasicSprite : UIWidget
{
	public float fillAmount { get; set; } = 1f;
}

public class UISprite : UIBasicSprite
{
	public string spriteName { get; set; }
}

public class UITexture : UIBasicSprite { }

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
	public int spacingX { get; set; }
}

public class UIWidgetContainer : MonoBehaviour { }
public class UIButtonColor : UIWidgetContainer { }

public class UIButton : UIButtonColor
{
	public bool isEnabled { get; set; } = true;
}

public class UIToggle : UIWidgetContainer
{
	public bool value { get; set; }
}

public class UIProgressBar : UIWidgetContainer
{
	float m_fValue = 1f;
	public float value { get { return m_fValue; } set { m_fValue = Mathf.Clamp01(value); } }
	public float alpha { get; set; } = 1f;
}

public class UISlider : UIProgressBar { }

public class UIInput : MonoBehaviour
{
	public string value { get; set; } = "";
}

// Lays the active children out in one row, cellWidth apart.
public class UIGrid : UIWidgetContainer
{
	public float cellWidth = 200f;
	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in Enumerable.Range(0, transform.childCount).Select(transform.GetChild).Where(t => t.gameObject.activeSelf).ToArray())
			t.localPosition = new Vector3(cellWidth * i++, 0f, t.localPosition.z);
	}
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>
	/// ResetPosition does nothing in this stub. NGUI's ResetPosition moves the scroll view's
	/// content back to its starting position.
	/// </summary>
	public void ResetPosition() { }
}

// NGUI sends functionName to target (itself when unset) with the button's GameObject; a disabled button takes no click.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public void OnClick()
	{
		UIButton button = GetComponent<UIButton>();
		if (!enabled || string.IsNullOrEmpty(functionName) || (button != null && !button.isEnabled)) return;
		(target ? target : gameObject).SendMessage(functionName, gameObject);
	}
}

public class UICamera : MonoBehaviour
{
	public static Camera mainCamera
	{
		get { return Host.Objects.Where(o => o.activeInHierarchy && o.GetComponent<UICamera>() != null).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null) ?? Camera.main; }
	}
}

public static class NGUITools
{
	public static void DestroyChildren(this Transform t)
	{
		while (t.childCount != 0)
		{
			Transform child = t.GetChild(0);
			child.parent = null;
			Object.Destroy(child.gameObject);
		}
	}
	public static void DestroyImmediate(Object obj) { Object.DestroyImmediate(obj); }
}
