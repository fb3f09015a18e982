// Stand-in for the Unity engine (UnityEngine): Resources (files under the Resources folder),
// PlayerPrefs (kept in a file), Application, Screen, QualitySettings and AnimationCurve.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {

	/// <summary>
	/// Resources.Load(path) looks for a file path.* under the Resources folder beside the program:
	/// .txt is a prefab (one object a line, two spaces of indent a level, `Name: Component1, Component2`),
	/// loaded as a template GameObject outside the scene that Instantiate copies; .wav/.ogg/.mp3 an
	/// AudioClip; .png/.jpg a Texture; .mat a Material; another file an Object of that name; a missing path null.
	/// </summary>
	public static class Resources {
		static readonly Dictionary<string, Object> cargados = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> tipos = new Dictionary<string, Type>();

		internal static string Carpeta { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) {
			Object o;
			if (cargados.TryGetValue(path, out o) && Vivo(o)) return o;
			string archivo = Archivo(path);
			if (archivo == null) return null;
			string nombre = Path.GetFileNameWithoutExtension(archivo);
			switch (Path.GetExtension(archivo).ToLowerInvariant()) {
				case ".txt": o = Prefab(archivo, nombre); break;
				// Sound, image and .mat files are never read here. Only their names are used, plus
				// a sound's file size divided by 16000 (at least 1), whereas Unity loads the
				// assets' data.
				case ".wav": case ".ogg": case ".mp3":
					o = new AudioClip(nombre, Math.Max(1f, new FileInfo(archivo).Length / 16000f)); break;
				case ".png": case ".jpg": case ".jpeg": o = new Texture { name = nombre }; break;
				case ".mat": o = new Material(nombre); break;
				default: o = new Object { name = nombre }; break;
			}
			cargados[path] = o;
			return o;
		}

		static bool Vivo(Object o) { return Object.Vivo(o); }

		internal static bool HayPrefab(string nombre) { return File.Exists(Path.Combine(Carpeta, "Prefabs", nombre + ".txt")); }

		internal static void Limpiar() { cargados.Clear(); }

		static string Archivo(string path) {
			string dir = Path.Combine(Carpeta, Path.GetDirectoryName(path) ?? string.Empty);
			string nombre = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			string[] archivos = Directory.GetFiles(dir).Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), nombre, StringComparison.OrdinalIgnoreCase)).ToArray();
			return archivos.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == nombre) ?? archivos.FirstOrDefault();
		}

		static GameObject Prefab(string archivo, string nombre) {
			GameObject raiz = null;
			List<KeyValuePair<int, GameObject>> pila = new List<KeyValuePair<int, GameObject>>();
			foreach (string linea in File.ReadAllLines(archivo)) {
				if (linea.Trim().Length == 0) continue;
				int nivel = (linea.Length - linea.TrimStart(' ').Length) / 2;
				string[] partes = linea.Trim().Split(new[] { ':' }, 2);
				GameObject g = new GameObject(partes[0].Trim(), false);
				while (pila.Count > 0 && pila[pila.Count - 1].Key >= nivel) pila.RemoveAt(pila.Count - 1);
				if (raiz == null) {
					raiz = g;
					g.plantilla = true;
				} else {
					Transform padre = (pila.Count > 0 ? pila[pila.Count - 1].Value : raiz).transform;
					g.transform.padre = padre;
					padre.hijos.Add(g.transform);
				}
				pila.Add(new KeyValuePair<int, GameObject>(nivel, g));
				if (partes.Length < 2) continue;
				foreach (string comp in partes[1].Split(',').Select(s => s.Trim()).Where(s => s.Length > 0)) {
					Type t = Tipo(comp);
					if (t == null) Debug.LogError("Prefab " + nombre + ": unknown component " + comp);
					else g.AddComponent(t);
				}
			}
			if (raiz == null) return null;
			raiz.name = nombre;
			Escena.RellenarPlantilla(raiz);
			return raiz;
		}

		static Type Tipo(string nombre) {
			Type t;
			if (tipos.TryGetValue(nombre, out t)) return t;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] todos;
				try { todos = asm.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { todos = e.Types.Where(x => x != null).ToArray(); }
				t = todos.FirstOrDefault(x => (x.Name == nombre || x.FullName == nombre) && typeof(Component).IsAssignableFrom(x));
				if (t != null) break;
			}
			tipos[nombre] = t;
			return t;
		}
	}

	/// <summary>Kept in PlayerPrefs.json under the folder named by the environment variable PARCHIS_DATA
	/// (default: parchis-data in the user's home); written on every change and on Save.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string[]> datos = new Dictionary<string, string[]>();   // clave -> {tipo, valor}

		static PlayerPrefs() { Cargar(); }

		internal static string Carpeta {
			get {
				string c = Environment.GetEnvironmentVariable("PARCHIS_DATA");
				if (string.IsNullOrEmpty(c)) {
					string casa = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
					c = Path.Combine(string.IsNullOrEmpty(casa) ? Directory.GetCurrentDirectory() : casa, "parchis-data");
				}
				return c;
			}
		}
		static string Fichero { get { return Path.Combine(Carpeta, "PlayerPrefs.json"); } }

		internal static void Cargar() {
			datos = File.Exists(Fichero)
				? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(Fichero)) ?? new Dictionary<string, string[]>()
				: new Dictionary<string, string[]>();
		}

		public static void Save() {
			Directory.CreateDirectory(Carpeta);
			string tmp = Fichero + ".tmp";
			File.WriteAllText(tmp, JsonSerializer.Serialize(datos));
			File.Move(tmp, Fichero, true);
		}

		static void Poner(string key, string tipo, string valor) {
			string[] v;
			// Every real change is written to disk at once, while Unity holds changes in memory
			// until Save or quit.
			if (datos.TryGetValue(key, out v) && v[0] == tipo && v[1] == valor) return;
			datos[key] = new[] { tipo, valor };
			Save();
		}
		static string Leer(string key, string tipo) {
			string[] v;
			return datos.TryGetValue(key, out v) && v[0] == tipo ? v[1] : null;
		}

		public static void SetString(string key, string value) { Poner(key, "s", value ?? string.Empty); }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { return Leer(key, "s") ?? defaultValue; }
		public static bool HasKey(string key) { return datos.ContainsKey(key); }
		public static void DeleteKey(string key) { if (datos.Remove(key)) Save(); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application {
		/// <summary>Addresses given to OpenURL, in order.</summary>
		public static readonly List<string> Abiertas = new List<string>();
		/// <summary>Set by Quit (which also calls every script's OnApplicationQuit); the host ends when it sees it.</summary>
		public static bool Cerrada { get; private set; }

		/// <summary>
		/// Settable here and starting as local network, while Unity's property is read-only and
		/// reports the device's real network.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool isEditor { get { return false; } }

		/// <summary>
		/// No browser opens, unlike Unity; the address is only recorded.
		/// </summary>
		public static void OpenURL(string url) { Abiertas.Add(url); }
		public static void Quit() {
			if (Cerrada) return;
			Cerrada = true;
			Escena.Salir();
		}

		internal static void Reiniciar() {
			Abiertas.Clear();
			Cerrada = false;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed and settable here, while Unity's Screen sizes are read-only and follow the real
		/// window.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public static class QualitySettings {
		/// <summary>
		/// Six fixed names, whereas Unity returns the levels set up in the project.
		/// </summary>
		public static string[] names { get { return new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" }; } }
		//El nivel elegido (no se dibuja nada)
		public static int nivel = 3;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { nivel = Math.Max(0, Math.Min(index, names.Length - 1)); }
	}

	public struct Keyframe {
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value, float inTangent, float outTangent) {
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	/// <summary>Cubic Hermite between keys (their tangents), held flat before the first and after the last.</summary>
	public class AnimationCurve {
		readonly Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

		public float Evaluate(float time) {
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			Keyframe ultimo = keys[keys.Length - 1];
			if (time >= ultimo.time) return ultimo.value;
			int i = 1;
			while (keys[i].time < time) i++;
			Keyframe a = keys[i - 1], b = keys[i];
			float dt = b.time - a.time;
			float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
			return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent
				+ (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
		}
	}
}
