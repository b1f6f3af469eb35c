// Small working replacement for NGUI's UILabel, UISprite and UIEventListener.
using UnityEngine;

/// <summary>
/// A plain object here; in NGUI, UILabel is a component.
/// </summary>
public class UILabel {
	public string text;
}

public class UISprite : Component {
	public float alpha = 1;
}

public class UIEventListener : Component {
	public delegate void VoidDelegate (GameObject go);
	public VoidDelegate onClick;

	void OnClick () {
		if (onClick != null) {
			onClick (gameObject);
		}
	}

	public static UIEventListener Get (GameObject go) {
		UIEventListener listener = go.GetComponent<UIEventListener> ();
		if (listener == null) {
			listener = go.AddComponent<UIEventListener> ();
		}
		return listener;
	}
}
