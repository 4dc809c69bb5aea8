// Stand-in for the UI widget package (NGUI): a working replacement of the widgets the scripts use,
// written from their calls. Nothing is drawn; the widgets keep their state.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
	public string spriteName = "";
	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UITexture : MonoBehaviour { }

public class UIButton : MonoBehaviour
{
	bool buttonEnabled = true;
	/// <summary>A disabled button gets no clicks.</summary>
	public bool isEnabled
	{
		get { return buttonEnabled; }
		set { buttonEnabled = value; }
	}
}

/// <summary>The UI camera: it delivers clicks to the widget under the pointer.</summary>
public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;

	/// <summary>
	/// The host's click on an active widget: lastHit becomes the widget's collider and the widget gets
	/// OnClick, unless its UIButton is disabled.
	/// </summary>
	public static void Click(GameObject widget)
	{
		UIButton button = widget.GetComponent<UIButton>();
		if (!widget.activeInHierarchy || (button != null && !button.isEnabled)) return;
		lastHit = new RaycastHit { collider = widget.GetComponent<Collider>() };
		widget.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}
}
