// Stand-in for NGUI, which can't be had here: the widgets, click listener and tweens the scripts
// call. A click is the object's own OnClick message; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public float alpha = 1;
}

public class UISprite : UIWidget {
	public string spriteName;
	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget {
	public string text;
	public Color color;
}

public class UISpriteAnimation : MonoBehaviour {
	public void Reset() { }
}

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go) {
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}

	void OnClick() {
		if (onClick != null) onClick(gameObject);
	}
}

/// <summary>Moves a value from its start to `to` over duration seconds, in Update.</summary>
public abstract class UITweener : MonoBehaviour {
	public float duration = 0.5f;
	float factor = 1;

	public void Play(bool forward) {
		factor = 0;
	}

	void Update() {
		if (factor >= 1) return;
		factor = duration > 0 ? System.Math.Min(1, factor + Time.deltaTime / duration) : 1;
		Apply(factor);
	}

	protected abstract void Apply(float f);
}

public class TweenAlpha : UITweener {
	public float from = 1;
	public float to = 0;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		TweenAlpha tween = go.GetComponent<TweenAlpha>();
		if (tween == null) tween = go.AddComponent<TweenAlpha>();
		tween.duration = duration;
		tween.from = go.GetComponent<UIWidget>().alpha;
		tween.to = alpha;
		tween.Play(true);
		if (duration <= 0) tween.Apply(1);
		return tween;
	}

	protected override void Apply(float f) { GetComponent<UIWidget>().alpha = from + (to - from) * f; }
}

public class TweenScale : UITweener {
	public Vector3 from;
	public Vector3 to = new Vector3(1, 1, 1);

	protected override void Apply(float f) { transform.localScale = from + (to - from) * f; }
}
