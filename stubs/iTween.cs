// Stand-in for iTween (global namespace): AudioTo, RotateBy, Hash and the ColorTo extension. Each
// tween is a component added to the target that moves its values over the frames and then removes
// itself.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	string tipo;
	float duracion = 1f, espera, pasado;
	string curva = "easeoutexpo";
	bool repetir;
	AudioSource fuente;
	float volIni, volFin, tonoIni, tonoFin;
	Quaternion rotIni;
	Vector3 giro;            // grados
	Renderer[] renderers;
	Color[] colIni;
	Color colFin;

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return h;
	}

	/// <summary>Moves the target's AudioSource volume and pitch to these values over `time` seconds.</summary>
	public static void AudioTo(GameObject target, float volume, float pitch, float time) {
		AudioSource a = target.GetComponents<AudioSource>().FirstOrDefault();
		if (a == null) { Debug.LogError("iTween.AudioTo: " + target.name + " has no AudioSource"); return; }
		iTween t = Nuevo(target, "audio", time, 0f);
		t.fuente = a;
		t.volIni = a.volume; t.volFin = volume;
		t.tonoIni = a.pitch; t.tonoFin = pitch;
		t.curva = "linear";
	}

	/// <summary>Rotates the target by "amount" (or "x", "y", "z") in whole turns, about its own axes,
	/// over "time" s after "delay" s, eased by "easetype", again and again with "looptype" "loop".</summary>
	public static void RotateBy(GameObject target, Hashtable args) {
		Hashtable h = new Hashtable();
		foreach (DictionaryEntry e in args) h[e.Key.ToString().ToLowerInvariant()] = e.Value;
		Vector3 v = h.ContainsKey("amount") ? (Vector3)h["amount"] : Vector3.zero;
		if (h.ContainsKey("x")) v.x = Convert.ToSingle(h["x"]);
		if (h.ContainsKey("y")) v.y = Convert.ToSingle(h["y"]);
		if (h.ContainsKey("z")) v.z = Convert.ToSingle(h["z"]);
		iTween t = Nuevo(target, "rotate", h.ContainsKey("time") ? Convert.ToSingle(h["time"]) : 1f, h.ContainsKey("delay") ? Convert.ToSingle(h["delay"]) : 0f);
		t.giro = v * 360f;
		t.rotIni = target.transform.localRotation;
		if (h.ContainsKey("easetype")) t.curva = h["easetype"].ToString().ToLowerInvariant();
		t.repetir = h.ContainsKey("looptype") && h["looptype"].ToString().ToLowerInvariant() == "loop";
	}

	internal static void ColorTo(GameObject target, Color color, float time, float delay) {
		iTween t = Nuevo(target, "color", time, delay);
		t.renderers = target.GetComponentsInChildren<Renderer>(true);
		t.colIni = t.renderers.Select(r => r.material.color).ToArray();
		t.colFin = color;
		t.curva = "linear";
	}

	// Un tween nuevo sustituye al del mismo tipo que tuviera el objeto.
	static iTween Nuevo(GameObject target, string tipo, float time, float delay) {
		foreach (iTween viejo in target.GetComponents<iTween>())
			if (viejo.tipo == tipo) DestroyImmediate(viejo);
		iTween t = target.AddComponent<iTween>();
		t.tipo = tipo;
		t.duracion = time;
		t.espera = delay;
		return t;
	}

	void Update() {
		pasado += Time.deltaTime;
		if (pasado < espera - 1e-5f) return;
		float p = duracion <= 0f ? 1f : Mathf.Clamp01((pasado - espera) / duracion);
		Aplicar(Suavizar(p));
		if (p < 1f) return;
		if (repetir) { pasado = espera = 0f; rotIni = transform.localRotation; }
		else Destroy(this);
	}

	void Aplicar(float k) {
		switch (tipo) {
			case "audio":
				if (!fuente) return;
				fuente.volume = volIni + (volFin - volIni) * k;
				fuente.pitch = tonoIni + (tonoFin - tonoIni) * k;
				break;
			case "rotate":
				transform.localRotation = rotIni * Quaternion.Euler(giro * k);
				break;
			case "color":
				for (int i = 0; i < renderers.Length; i++)
					if (renderers[i]) renderers[i].material.color = Color.Lerp(colIni[i], colFin, k);
				break;
		}
	}

	float Suavizar(float p) {
		switch (curva) {
			case "linear": return p;
			case "easeinoutquad": return p < 0.5f ? 2f * p * p : 1f - 2f * (1f - p) * (1f - p);
			default: return p >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * p);   // easeOutExpo, la de iTween por defecto
		}
	}
}

public static class iTweenExtensions {
	/// <summary>Fades the colour of the object's renderers (and its children's) to `color`.</summary>
	public static void ColorTo(this GameObject go, Color color, float time, float delay) { iTween.ColorTo(go, color, time, delay); }
}
