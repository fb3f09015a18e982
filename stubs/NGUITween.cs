// Stand-in for NGUI (Tasharen's UI kit for Unity): UITweener and the Tween* components. A tween runs
// over frames while enabled: it waits `delay` seconds, then moves its factor by deltaTime/duration and
// applies from..to through its method and animationCurve; it ends on the end value, disables itself
// and calls its onFinished delegates.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Method { Linear, EaseInOut }
	public enum Style { Once }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	// Lineal: las tangentes 1 en los dos extremos dan una recta.
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float factor;
	float sentido = 1f;
	bool empezado;
	float espera;

	void Update() {
		float dt = Time.deltaTime;
		if (!empezado) {
			empezado = true;
			espera = delay;
		}
		if (espera > 0f) {
			espera -= dt;
			if (espera > 0f) return;
			dt = -espera;
			espera = 0f;
		}
		factor += sentido * (duration > 0f ? dt / duration : 1f);
		bool fin = sentido > 0f ? factor >= 1f : factor <= 0f;
		factor = Mathf.Clamp01(factor);
		Sample(factor, fin);
		if (fin) {
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	/// <summary>Applies the tween at that point of its run (0 = from, 1 = to).</summary>
	public void Sample(float factor, bool isFinished) {
		float v = Mathf.Clamp01(factor);
		if (method == Method.EaseInOut) v = (1f - Mathf.Cos(v * Mathf.PI)) * 0.5f;
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(v) : v, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void Play(bool forward) {
		sentido = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction (delay included), applied at once.</summary>
	public void ResetToBeginning() {
		empezado = false;
		factor = sentido < 0f ? 1f : 0f;
		Sample(factor, false);
	}

	public void AddOnFinished(EventDelegate.Callback del) {
		foreach (EventDelegate d in onFinished)
			if (d != null && d.Es(del)) return;
		onFinished.Add(new EventDelegate(del));
	}

	/// <summary>The tween T of go (added where missing), set to run forward once from its start.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener {
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.factor = 0f;
		comp.sentido = 1f;
		comp.empezado = false;
		comp.enabled = true;
		return comp;
	}

	protected static Vector3 Mezcla(Vector3 a, Vector3 b, float f) { return a * (1f - f) + b * f; }
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace;

	Vector3 valor {
		get { return worldSpace ? transform.position : transform.localPosition; }
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { valor = Mezcla(from, to, factor); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace = false) {
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.worldSpace = worldSpace;
		comp.from = comp.valor;
		comp.to = pos;
		return comp;
	}
}

/// <summary>Euler angles from..to on the local rotation; quaternionLerp takes the short way between them.</summary>
public class TweenRotation : UITweener {
	public Vector3 from;
	public Vector3 to;
	public bool quaternionLerp;

	protected override void OnUpdate(float factor, bool isFinished) {
		transform.localRotation = quaternionLerp
			? Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor)
			: Quaternion.Euler(Mezcla(from, to, factor));
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot) {
		TweenRotation comp = Begin<TweenRotation>(go, duration);
		comp.from = comp.transform.localRotation.eulerAngles;
		comp.to = rot.eulerAngles;
		return comp;
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = Mezcla(from, to, factor); }
}

/// <summary>Colours the object's widget, or where it has none, its renderer's material.</summary>
public class TweenColor : UITweener {
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor, bool isFinished) {
		Color c = Color.Lerp(from, to, factor);
		UIWidget[] widgets = gameObject.GetComponents<UIWidget>();
		Renderer[] renderers = gameObject.GetComponents<Renderer>();
		if (widgets.Length > 0) widgets[0].color = c;
		else if (renderers.Length > 0) renderers[0].material.color = c;
	}
}

/// <summary>Moves between two transforms; the scripts set none, so the object stays where it is.</summary>
public class TweenTransform : UITweener {
	protected override void OnUpdate(float factor, bool isFinished) { }
}
