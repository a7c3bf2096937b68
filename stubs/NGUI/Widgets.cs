// Stand-in for the NGUI widget kit that the menu's scripts use: widgets hold their colour, alpha and
// text, check boxes flip on a click, sliders tell their receiver of a change, event listeners pass
// clicks and hovers on, and grids lay out their children. Written from its callers in src/.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}

public class UISlicedSprite : UISprite { }

public class UITiledSprite : UISlicedSprite { }

public class UITexture : UIWidget
{
	public Material material;
}

public class UIButtonKeys : MonoBehaviour { }

public class UIInput : MonoBehaviour
{
	// What the player types stands in the UILabel below the input.
	public bool selected;
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked = true;

	// Comes before the object's click listeners, so they read the new state.
	void OnClick() { isChecked = !isChecked; }
}

public class UISlider : MonoBehaviour
{
	float m_fValue = 1f;

	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	public float sliderValue
	{
		get { return m_fValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == m_fValue) return;
			m_fValue = v;
			if (eventReceiver != null) eventReceiver.SendMessage(functionName, v);
		}
	}
}

public class UIScrollBar : MonoBehaviour
{
	public float scrollValue;
}

public class UIDraggablePanel : MonoBehaviour
{
	// Moves the panel's contents as the mouse wheel would.
	public void Scroll(float delta) { transform.localPosition = transform.localPosition + Vector3.up * delta; }
}

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;

	// Stacks the active children downwards in their order.
	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.active) continue;
			child.localPosition = new Vector3(0f, -cellHeight * i++, child.localPosition.z);
		}
	}
}

public class UICamera : MonoBehaviour
{
	public static GameObject selectedObject;
	public static List<GameObject> mHighlighted = new List<GameObject>();

	public static void Highlight(GameObject go, bool highlighted)
	{
		mHighlighted.Remove(go);
		if (highlighted) mHighlighted.Add(go);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onHover;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

public static class NGUITools
{
	// A new child of the parent holding a T, named after the type without its "UI" prefix.
	public static T AddWidget<T>(GameObject parent) where T : UIWidget, new()
	{
		GameObject go = new GameObject(typeof(T).Name.Substring(2));
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go.AddComponent<T>();
	}
}
