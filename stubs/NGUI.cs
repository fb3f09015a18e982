// Stand-in for NGUI (Tasharen's UI kit for Unity): the widgets, buttons, inputs, bars, scroll views,
// atlases, NGUITools, EventDelegate and Localization, as plain MonoBehaviours that keep what the scripts
// set (nothing is drawn). The tweens are in NGUITween.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>Base of everything NGUI draws: colour (alpha is its a), size and depth.</summary>
public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget {
	string texto = string.Empty;

	public string text {
		get { return texto; }
		set { texto = value ?? string.Empty; }
	}
}

public class UISprite : UIWidget {
	public string spriteName = string.Empty;
}

public class UITexture : UIWidget {
	public Texture mainTexture;
}

public class UIButton : MonoBehaviour {
	/// <summary>The button being clicked (the host sets it before calling the handler).</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	string sprNormal;

	/// <summary>The sprite shown in the normal state: it goes to the UISprite of the button's object.</summary>
	public string normalSprite {
		get { return sprNormal; }
		set {
			sprNormal = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}
}

public class UIInput : MonoBehaviour {
	string valor = string.Empty;

	public string value {
		get { return valor; }
		set { valor = value ?? string.Empty; }
	}
}

/// <summary>A bar with a value in 0..1; its foreground is a sprite on a child object made when first asked for.</summary>
public class UIProgressBar : MonoBehaviour {
	float valor = 1f;
	UIWidget frente;

	public float value {
		get { return valor; }
		set { valor = Mathf.Clamp01(value); }
	}

	public UIWidget foregroundWidget {
		get {
			if (frente == null) {
				GameObject g = new GameObject("Foreground");
				g.transform.SetParent(transform, false);
				frente = g.AddComponent<UISprite>();
			}
			return frente;
		}
		set { frente = value; }
	}
}

public class UIScrollBar : UIProgressBar { }

/// <summary>A scrolled list: ResetPosition puts the view back where it stood when it was set up.</summary>
public class UIScrollView : MonoBehaviour {
	Vector3 posInicial;

	void Awake() {
		posInicial = transform.localPosition;
	}

	public void ResetPosition() {
		transform.localPosition = posInicial;
	}
}

/// <summary>A sprite atlas; with a replacement set, the replacement is the one in use.</summary>
public class UIAtlas : MonoBehaviour {
	UIAtlas reemplazo;

	public UIAtlas replacement {
		get { return reemplazo; }
		set {
			UIAtlas r = value == this ? null : value;
			// Two atlases replacing each other would loop: the older link is cut.
			if (r != null && r.reemplazo == this) r.reemplazo = null;
			reemplazo = r;
		}
	}
}

public static class NGUITools {
	public static void SetActive(GameObject go, bool state) {
		if (go != null) go.SetActive(state);
	}

	/// <summary>A copy of the prefab as an active child of parent, keeping the prefab's local position.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = Object.Instantiate(prefab);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(true);
		return go;
	}

	/// <summary>Destroys at the end of the frame; a game object leaves its parent at once (childCount drops).</summary>
	public static void Destroy(Object obj) {
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) {
			go.SetActive(false);
			go.transform.SetParent(null);
		}
		Object.Destroy(obj);
	}

	public static void DestroyImmediate(Object obj) {
		if (obj != null) Object.DestroyImmediate(obj);
	}
}

public class EventDelegate {
	public delegate void Callback();

	readonly Callback llamada;

	public EventDelegate(Callback call) { llamada = call; }

	internal bool Es(Callback call) { return Equals(llamada, call); }

	public void Execute() {
		if (llamada != null) llamada();
	}

	/// <summary>Runs each delegate of the list (a copy, so a delegate may change the list).</summary>
	public static void Execute(List<EventDelegate> list) {
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray())
			if (d != null) d.Execute();
	}
}

/// <summary>
/// Texts by key from Resources/Localization.csv (first row "KEY,English,Spanish,...", quoted fields may
/// hold commas, doubled quotes and newlines), loaded on first use. Get gives the key itself where the key
/// is missing or its cell is empty. A language that the csv lacks is kept when set, and Get then reads
/// the first language column.
/// </summary>
public static class Localization {
	static Dictionary<string, string[]> textos;
	static string[] idiomas;
	static string idioma;

	public static string[] knownLanguages {
		get { Cargar(); return (string[])idiomas.Clone(); }
	}

	public static string language {
		get {
			Cargar();
			if (idioma == null) idioma = idiomas.Length > 0 ? idiomas[0] : string.Empty;
			return idioma;
		}
		set { idioma = value; }
	}

	public static string Get(string key) {
		Cargar();
		string[] fila;
		if (key == null || !textos.TryGetValue(key, out fila)) return key;
		int col = Array.IndexOf(idiomas, language);
		if (col < 0) col = 0;
		return col < fila.Length && fila[col].Length > 0 ? fila[col] : key;
	}

	static void Cargar() {
		if (textos != null) return;
		textos = new Dictionary<string, string[]>();
		idiomas = new string[0];
		string ruta = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.csv");
		if (!File.Exists(ruta)) return;
		List<List<string>> filas = LeerCsv(File.ReadAllText(ruta));
		if (filas.Count == 0) return;
		idiomas = filas[0].Skip(1).Select(s => s.Trim()).ToArray();
		foreach (List<string> fila in filas.Skip(1))
			if (fila[0].Length > 0) textos[fila[0]] = fila.Skip(1).ToArray();
	}

	static List<List<string>> LeerCsv(string texto) {
		List<List<string>> filas = new List<List<string>>();
		List<string> fila = new List<string>();
		StringBuilder campo = new StringBuilder();
		bool entreComillas = false;
		for (int i = 0; i < texto.Length; i++) {
			char c = texto[i];
			if (entreComillas) {
				if (c != '"') campo.Append(c);
				else if (i + 1 < texto.Length && texto[i + 1] == '"') { campo.Append('"'); i++; }
				else entreComillas = false;
			} else if (c == '"') {
				entreComillas = true;
			} else if (c == ',') {
				fila.Add(campo.ToString());
				campo.Clear();
			} else if (c == '\r' || c == '\n') {
				if (c == '\r' && i + 1 < texto.Length && texto[i + 1] == '\n') i++;
				fila.Add(campo.ToString());
				campo.Clear();
				filas.Add(fila);
				fila = new List<string>();
			} else {
				campo.Append(c);
			}
		}
		if (campo.Length > 0 || fila.Count > 0) {
			fila.Add(campo.ToString());
			filas.Add(fila);
		}
		return filas;
	}
}
