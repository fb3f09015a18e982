// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, transforms and
// the MonoBehaviour lifecycle, plus the scene driver `Escena` that runs frames headless.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>Base of every engine object; a destroyed one compares equal to null, as in Unity.</summary>
	public class Object {
		internal bool destruido;
		string nombre = string.Empty;

		public virtual string name { get { return nombre; } set { nombre = value; } }

		internal static bool Vivo(Object o) { return !ReferenceEquals(o, null) && !o.destruido; }

		public static implicit operator bool(Object o) { return Vivo(o); }
		public static bool operator ==(Object a, Object b) {
			bool va = Vivo(a), vb = Vivo(b);
			if (!va || !vb) return va == vb;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && !Vivo(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static void Destroy(Object obj) { Escena.Destruir(obj, 0f); }
		public static void Destroy(Object obj, float t) { Escena.Destruir(obj, t); }
		public static void DestroyImmediate(Object obj) { Escena.DestruirYa(obj); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Escena.Copiar(original); }

		internal Object Clonar() { Object o = (Object)MemberwiseClone(); o.destruido = false; return o; }
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> componentes = new List<Component>();
		internal bool activo = true;
		internal bool deEscena;     // hecho por Find: hace las veces de un objeto de la escena
		internal bool plantilla;    // raíz de un prefab cargado: fuera de la escena
		readonly Transform trans;
		public int layer;

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool registrar) {
			this.name = name;
			trans = new Transform();
			trans.go = this;
			componentes.Add(trans);
			if (registrar) Escena.objetos.Add(this);
		}

		public Transform transform { get { return trans; } }
		public bool activeInHierarchy {
			get {
				if (destruido || !activo) return false;
				return trans.padre == null ? !plantilla : trans.padre.go.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (activo == value) return;
			bool antes = activeInHierarchy;
			activo = value;
			Escena.CambioActivo(this, antes);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return Escena.Agregar(this, componentType); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		/// <summary>
		/// Unity's GetComponent returns null when no component matches, whereas here an object made
		/// by Find adds the missing component instead, as long as that type can be added.
		/// </summary>
		public Component GetComponent(Type type) {
			foreach (Component c in componentes)
				if (Vivo(c) && type.IsInstanceOfType(c)) return c;
			// Un objeto de la escena tiene los componentes que se le piden.
			if (deEscena && Vivo(this) && Escena.SePuedeAgregar(type)) return AddComponent(type);
			return null;
		}
		public T[] GetComponents<T>() {
			return componentes.Where(c => Vivo(c) && c is T).Cast<T>().ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> lista = new List<T>();
			Recoger(trans, includeInactive, lista);
			return lista.ToArray();
		}
		static void Recoger<T>(Transform t, bool inactivos, List<T> lista) {
			if (!inactivos && !t.go.activeInHierarchy) return;
			foreach (Component c in t.go.componentes)
				if (Vivo(c) && c is T) lista.Add((T)(object)c);
			foreach (Transform h in t.hijos.ToArray()) Recoger(h, inactivos, lista);
		}

		/// <summary>The live object of that name (active or not); where none exists it is made, standing
		/// in for the scene's object.</summary>
		public static GameObject Find(string name) { return Escena.Buscar(name, true); }
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		internal bool habilitado = true;

		public bool enabled {
			get { return habilitado; }
			set {
				if (habilitado == value) return;
				habilitado = value;
				if (this is MonoBehaviour mb) Escena.CambioEnabled(mb);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool despierto, iniciado, conEnable;
		internal readonly List<Coroutine> rutinas = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Escena.Empezar(this, routine); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float segundos;
		public WaitForSeconds(float seconds) { segundos = seconds; }
	}

	/// <summary>A running coroutine: a stack of iterators (nested IEnumerator yields), resumed each frame.</summary>
	public sealed class Coroutine : YieldInstruction {
		internal readonly Stack<IEnumerator> pila = new Stack<IEnumerator>();
		internal double hasta;
		internal int cuadro;        // frame en que empezó: no sigue hasta el siguiente
		internal Coroutine espera;
		internal bool terminada;

		// Avanza hasta el siguiente yield; false cuando ha terminado.
		internal bool Avanzar() {
			if (espera != null && !espera.terminada) return true;
			espera = null;
			if (Time.t + 1e-6 < hasta) return true;
			while (pila.Count > 0) {
				IEnumerator e = pila.Peek();
				bool mas;
				try { mas = e.MoveNext(); }
				catch (Exception ex) { Escena.Registrar(ex); pila.Clear(); break; }
				if (!mas) { pila.Pop(); continue; }
				object y = e.Current;
				if (y is WaitForSeconds w) { hasta = Time.t + w.segundos; return true; }
				if (y is IEnumerator anidado) { pila.Push(anidado); continue; }
				if (y is Coroutine c) { espera = c; return true; }
				// Every other yielded value, null or an instruction such as Unity's WaitUntil,
				// resumes on the next frame here, whereas Unity waits until such an instruction is
				// satisfied.
				return true;
			}
			terminada = true;
			return false;
		}
	}

	public class Transform : Component, IEnumerable {
		internal Transform padre;
		internal readonly List<Transform> hijos = new List<Transform>();
		Vector3 posLocal;
		Quaternion rotLocal = Quaternion.identity;
		Vector3 escLocal = Vector3.one;

		internal Transform() { }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays) {
			for (Transform t = p; t != null; t = t.padre)
				if (ReferenceEquals(t, this)) { Debug.LogError("SetParent: " + name + " would be its own ancestor"); return; }
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 esc = lossyScale;
			bool antes = go.activeInHierarchy;
			if (padre != null) padre.hijos.Remove(this);
			padre = p;
			if (p != null) p.hijos.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ep = p == null ? Vector3.one : p.lossyScale;
				escLocal = new Vector3(Dividir(esc.x, ep.x), Dividir(esc.y, ep.y), Dividir(esc.z, ep.z));
			}
			Escena.CambioActivo(go, antes);
		}
		static float Dividir(float a, float b) { return b == 0f ? 0f : a / b; }

		public Vector3 localPosition { get { return posLocal; } set { posLocal = value; } }
		public Quaternion localRotation { get { return rotLocal; } set { rotLocal = value; } }
		public Vector3 localScale { get { return escLocal; } set { escLocal = value; } }

		public Vector3 position {
			get { return padre == null ? posLocal : padre.TransformPoint(posLocal); }
			set { posLocal = padre == null ? value : padre.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return padre == null ? rotLocal : padre.rotation * rotLocal; }
			set { rotLocal = padre == null ? value : Quaternion.Inverse(padre.rotation) * value; }
		}
		/// <summary>
		/// This is internal here, whereas Unity's Transform.lossyScale is a public read-only
		/// property.
		/// </summary>
		internal Vector3 lossyScale { get { return padre == null ? escLocal : Vector3.Scale(padre.lossyScale, escLocal); } }

		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		internal Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			Vector3 e = lossyScale;
			return new Vector3(Dividir(l.x, e.x), Dividir(l.y, e.y), Dividir(l.z, e.z));
		}

		// Se mueve sobre sus propios ejes.
		public void Translate(Vector3 translation) { position += rotation * translation; }

		public int childCount { get { return hijos.Count; } }
		public Transform GetChild(int index) { return hijos[index]; }
		public IEnumerator GetEnumerator() { return hijos.ToArray().GetEnumerator(); }

		internal void CopiarLocal(Transform t) { posLocal = t.posLocal; rotLocal = t.rotLocal; escLocal = t.escLocal; }
	}

	public static class Time {
		internal static double t;
		internal static int cuadros;
		/// <summary>
		/// This is always the fixed 1/30 s step that Escena.Frame advances by, whereas Unity's
		/// deltaTime measures each real frame.
		/// </summary>
		public static float deltaTime { get { return Escena.Paso; } }
		/// <summary>
		/// This is also 1/30 s and read-only here, whereas Unity's fixedDeltaTime is settable and
		/// defaults to 0.02 s.
		/// </summary>
		public static float fixedDeltaTime { get { return Escena.Paso; } }
	}

	public static class Debug {
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	/// <summary>
	/// The world driver: runs frames of 1/30 s (Start, FixedUpdate, Update, coroutines,
	/// audio time, delayed Destroy) and keeps the list of live objects.
	/// </summary>
	public static class Escena {
		public const float Paso = 1f / 30f;

		internal static readonly List<GameObject> objetos = new List<GameObject>();
		static readonly List<KeyValuePair<Object, double>> pendientes = new List<KeyValuePair<Object, double>>();
		static readonly List<MonoBehaviour> actuales = new List<MonoBehaviour>();
		static readonly Dictionary<string, MethodInfo> metodos = new Dictionary<string, MethodInfo>();
		static bool enFrame;

		/// <summary>Every live object of the scene (prefab templates are not in it).</summary>
		public static IEnumerable<GameObject> Objetos { get { return objetos.Where(Object.Vivo).ToArray(); } }

		/// <summary>The behaviour whose script code is running now (null outside scripts).</summary>
		internal static MonoBehaviour Actual { get { return actuales.Count == 0 ? null : actuales[actuales.Count - 1]; } }

		public static void Frame() {
			Time.t += Paso;
			Time.cuadros++;
			enFrame = true;
			try {
				MonoBehaviour[] mbs = Comportamientos();
				foreach (MonoBehaviour mb in mbs)
					if (Activo(mb) && !mb.iniciado) { mb.iniciado = true; Llamar(mb, "Start"); }
				// FixedUpdate runs exactly once per frame here, whereas Unity calls it zero or
				// more times per frame to keep its own fixed timestep.
				foreach (MonoBehaviour mb in mbs)
					if (Activo(mb) && mb.iniciado) Llamar(mb, "FixedUpdate");
				foreach (MonoBehaviour mb in mbs)
					if (Activo(mb) && mb.iniciado) Llamar(mb, "Update");
				foreach (MonoBehaviour mb in mbs) {
					if (mb.rutinas.Count == 0 || !Object.Vivo(mb) || !mb.go.activeInHierarchy) continue;
					actuales.Add(mb);
					try {
						foreach (Coroutine c in mb.rutinas.ToArray())
							if (c.cuadro != Time.cuadros && mb.rutinas.Contains(c) && !c.Avanzar()) mb.rutinas.Remove(c);
					} finally { actuales.RemoveAt(actuales.Count - 1); }
				}
				foreach (GameObject g in objetos.ToArray())
					if (g.activeInHierarchy)
						foreach (AudioSource a in g.GetComponents<AudioSource>()) a.Avanzar(Paso);
			} finally {
				enFrame = false;
			}
			foreach (var p in pendientes.ToArray())
				if (p.Value <= Time.t + 1e-6) { pendientes.Remove(p); DestruirYa(p.Key); }
			Input.Limpiar();
		}

		/// <summary>Destroys every object and clears the stand-ins' static state (PlayerPrefs is read again
		/// from disk), so that a test starts from a clean world.</summary>
		public static void Reiniciar() {
			actuales.Clear();
			foreach (GameObject g in objetos.ToArray())
				if (g.transform.padre == null) DestruirYa(g);
			objetos.Clear();
			pendientes.Clear();
			Time.t = 0;
			Time.cuadros = 0;
			Input.Limpiar();
			Physics.Objetivo = null;
			Resources.Limpiar();
			AudioSource.Sonados.Clear();
			Application.Reiniciar();
			Screen.width = 1280;
			Screen.height = 720;
			PlayerPrefs.Cargar();
			Lean.LeanTouch.Reiniciar();
		}

		/// <summary>Runs script code of a behaviour as Unity would (e.g. a button handler): objects that
		/// GameObject.Find makes meanwhile hang from its object; an exception is logged, not thrown.</summary>
		public static void Ejecutar(MonoBehaviour mb, Action accion) {
			actuales.Add(mb);
			try { accion(); }
			catch (Exception ex) { Registrar(ex); }
			finally { actuales.RemoveAt(actuales.Count - 1); }
		}

		internal static void Registrar(Exception ex) {
			while (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
			Console.Error.WriteLine(ex);
		}

		internal static void Salir() {
			foreach (MonoBehaviour mb in Comportamientos()) Llamar(mb, "OnApplicationQuit");
		}

		static MonoBehaviour[] Comportamientos() {
			List<MonoBehaviour> lista = new List<MonoBehaviour>();
			foreach (GameObject g in objetos.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.componentes)
						if (c is MonoBehaviour mb && Object.Vivo(mb)) lista.Add(mb);
			return lista.ToArray();
		}

		static bool Activo(MonoBehaviour mb) { return Object.Vivo(mb) && mb.habilitado && mb.go.activeInHierarchy; }

		static MethodInfo Metodo(Type tipo, string nombre) {
			string clave = tipo.FullName + ":" + nombre;
			MethodInfo m;
			if (metodos.TryGetValue(clave, out m)) return m;
			for (Type t = tipo; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(nombre, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			metodos[clave] = m;
			return m;
		}

		// Llama a un método del ciclo de vida (Awake, Start, Update...) si el script lo tiene.
		static void Llamar(MonoBehaviour mb, string nombre) {
			MethodInfo m = Metodo(mb.GetType(), nombre);
			if (m == null) return;
			actuales.Add(mb);
			try {
				object r = m.Invoke(mb, null);
				if (r is IEnumerator e) Empezar(mb, e);
			} catch (Exception ex) {
				Registrar(ex);
			} finally {
				actuales.RemoveAt(actuales.Count - 1);
			}
		}

		internal static Coroutine Empezar(MonoBehaviour mb, IEnumerator rutina) {
			if (!mb.go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { cuadro = Time.cuadros };
			c.pila.Push(rutina);
			actuales.Add(mb);
			try {
				if (c.Avanzar()) mb.rutinas.Add(c);
			} finally { actuales.RemoveAt(actuales.Count - 1); }
			return c;
		}

		static void Despertar(MonoBehaviour mb) {
			if (!mb.despierto) {
				mb.despierto = true;
				Llamar(mb, "Awake");
			}
			if (Activo(mb) && !mb.conEnable) {
				mb.conEnable = true;
				Llamar(mb, "OnEnable");
			}
		}

		static void Dormir(MonoBehaviour mb) {
			if (!mb.conEnable) return;
			mb.conEnable = false;
			Llamar(mb, "OnDisable");
		}

		internal static void CambioActivo(GameObject g, bool antes) {
			if (g.activeInHierarchy == antes) return;
			foreach (Transform t in Subarbol(g.transform)) {
				foreach (Component c in t.go.componentes.ToArray()) {
					if (!(c is MonoBehaviour mb) || !Object.Vivo(mb)) continue;
					if (antes) { Dormir(mb); mb.rutinas.Clear(); }
					else if (t.go.activeInHierarchy) Despertar(mb);
				}
			}
		}

		internal static void CambioEnabled(MonoBehaviour mb) {
			if (!Object.Vivo(mb) || !mb.go.activeInHierarchy) return;
			if (mb.habilitado) Despertar(mb);
			else Dormir(mb);
		}

		static List<Transform> Subarbol(Transform t) {
			List<Transform> lista = new List<Transform> { t };
			for (int i = 0; i < lista.Count; i++) lista.AddRange(lista[i].hijos);
			return lista;
		}

		internal static bool EnPlantilla(GameObject g) {
			for (Transform t = g.transform; t != null; t = t.padre)
				if (t.go.plantilla) return true;
			return false;
		}

		internal static bool SePuedeAgregar(Type tipo) {
			return typeof(Component).IsAssignableFrom(tipo) && !tipo.IsAbstract && tipo != typeof(Transform)
				&& tipo != typeof(Component) && tipo != typeof(Behaviour) && tipo != typeof(MonoBehaviour)
				&& tipo.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		internal static Component Agregar(GameObject g, Type tipo) {
			if (!SePuedeAgregar(tipo)) {
				if (tipo == typeof(Transform)) return g.transform;
				Debug.LogError("AddComponent: cannot add " + tipo.Name + " to " + g.name);
				return null;
			}
			Component c = (Component)Activator.CreateInstance(tipo, true);
			c.go = g;
			g.componentes.Add(c);
			if (!EnPlantilla(g)) Rellenar(c);
			if (c is MonoBehaviour mb && g.activeInHierarchy) Despertar(mb);
			return c;
		}

		// Campos públicos GameObject/Component de un script del proyecto que quedaron a null: se llenan con
		// el prefab de ese nombre o con el objeto de la escena de ese nombre (como los pondría el Inspector).
		static void Rellenar(Component c) {
			// Unity leaves unassigned public fields null, whereas here they are filled when the
			// component is added, except for this assembly's own component types and objects
			// inside prefab templates.
			Type tipo = c.GetType();
			if (tipo.Assembly == typeof(Escena).Assembly) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) actuales.Add(mb);
			try {
				foreach (FieldInfo f in tipo.GetFields(BindingFlags.Instance | BindingFlags.Public)) {
					if (Object.Vivo(f.GetValue(c) as Object)) continue;
					if (f.FieldType == typeof(GameObject)) {
						GameObject prefab = Resources.HayPrefab(f.Name) ? Resources.Load("Prefabs/" + f.Name) as GameObject : null;
						f.SetValue(c, prefab ?? Buscar(f.Name, true));
					} else if (typeof(Component).IsAssignableFrom(f.FieldType)) {
						f.SetValue(c, Buscar(f.Name, true).GetComponent(f.FieldType));
					}
				}
			} finally {
				if (mb != null) actuales.RemoveAt(actuales.Count - 1);
			}
		}

		// Dentro de un prefab, los campos a null se llenan con el objeto del prefab de ese nombre.
		internal static void RellenarPlantilla(GameObject raiz) {
			List<Transform> todos = Subarbol(raiz.transform);
			foreach (Transform t in todos)
				foreach (Component c in t.go.componentes) {
					if (c.GetType().Assembly == typeof(Escena).Assembly) continue;
					foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
						if (Object.Vivo(f.GetValue(c) as Object)) continue;
						Transform d = todos.FirstOrDefault(x => x.go.name == f.Name);
						if (d == null) continue;
						if (f.FieldType == typeof(GameObject)) f.SetValue(c, d.go);
						else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, d.go.GetComponent(f.FieldType));
					}
				}
		}

		internal static GameObject Buscar(string nombre, bool crear) {
			GameObject inactivo = null;
			foreach (GameObject g in objetos) {
				if (!Object.Vivo(g) || g.name != nombre) continue;
				if (g.activeInHierarchy) return g;
				if (inactivo == null) inactivo = g;
			}
			// Unity's Find returns null in this case and never returns an inactive object. This
			// one prefers an active match, falls back to the first inactive one, and otherwise
			// creates an object, parented to the running script's object when that object is
			// outside a prefab.
			if (inactivo != null || !crear) return inactivo;
			GameObject nuevo = new GameObject(nombre) { deEscena = true };
			MonoBehaviour mb = Actual;
			if (Object.Vivo(mb) && !EnPlantilla(mb.go)) nuevo.transform.SetParent(mb.transform, false);
			return nuevo;
		}

		internal static void Destruir(Object obj, float t) {
			if (!Object.Vivo(obj)) return;
			// Outside Escena.Frame, a zero-delay Destroy takes effect at once here, whereas Unity
			// always delays destruction until after the current Update loop.
			if (t <= 0f && !enFrame) DestruirYa(obj);
			else pendientes.Add(new KeyValuePair<Object, double>(obj, Time.t + Math.Max(t, 0f)));
		}

		internal static void DestruirYa(Object obj) {
			if (!Object.Vivo(obj)) return;
			if (obj is GameObject g) {
				List<Transform> todos = Subarbol(g.transform);
				foreach (Transform t in todos)
					foreach (Component c in t.go.componentes.ToArray())
						if (c is MonoBehaviour mb) Dormir(mb);
				foreach (Transform t in todos)
					foreach (Component c in t.go.componentes.ToArray())
						if (c is MonoBehaviour mb && mb.despierto) Llamar(mb, "OnDestroy");
				if (g.transform.padre != null) g.transform.padre.hijos.Remove(g.transform);
				g.transform.padre = null;
				foreach (Transform t in todos) {
					t.go.destruido = true;
					foreach (Component c in t.go.componentes) {
						c.destruido = true;
						if (c is MonoBehaviour mb) mb.rutinas.Clear();
					}
				}
				objetos.RemoveAll(o => o.destruido);
			} else if (obj is Component c) {
				if (c is Transform) { Debug.LogError("Can't destroy Transform component of " + c.name); return; }
				if (c is MonoBehaviour mb) {
					Dormir(mb);
					if (mb.despierto) Llamar(mb, "OnDestroy");
					mb.rutinas.Clear();
				}
				c.destruido = true;
				c.go.componentes.Remove(c);
			} else {
				obj.destruido = true;
			}
		}

		// Instantiate: copia el objeto con sus hijos y componentes; las referencias dentro de la copia
		// apuntan a la copia, como en Unity.
		internal static Object Copiar(Object original) {
			if (!Object.Vivo(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject g = original as GameObject ?? (original as Component)?.go;
			if (g == null) return original.Clonar();
			Dictionary<Object, Object> mapa = new Dictionary<Object, Object>();
			GameObject copia = CopiarObjeto(g, mapa);
			copia.name = g.name + "(Clone)";
			foreach (var par in mapa)
				if (par.Key is Component c && !(c is Transform)) CopiarCampos(c, (Component)par.Value, mapa);
			List<Transform> todos = Subarbol(copia.transform);
			foreach (Transform t in todos) objetos.Add(t.go);
			foreach (Transform t in todos)
				if (t.go.activeInHierarchy)
					foreach (Component c in t.go.componentes.ToArray())
						if (c is MonoBehaviour mb && Object.Vivo(mb)) Despertar(mb);
			return mapa[original];
		}

		static GameObject CopiarObjeto(GameObject g, Dictionary<Object, Object> mapa) {
			GameObject n = new GameObject(g.name, false) { activo = g.activo, layer = g.layer };
			mapa[g] = n;
			mapa[g.transform] = n.transform;
			n.transform.CopiarLocal(g.transform);
			foreach (Component c in g.componentes) {
				if (c is Transform || !Object.Vivo(c)) continue;
				Component k = (Component)Activator.CreateInstance(c.GetType(), true);
				k.go = n;
				if (c is Behaviour b) ((Behaviour)k).habilitado = b.habilitado;
				n.componentes.Add(k);
				mapa[c] = k;
			}
			foreach (Transform h in g.transform.hijos) {
				GameObject nh = CopiarObjeto(h.go, mapa);
				nh.transform.padre = n.transform;
				n.transform.hijos.Add(nh.transform);
			}
			return n;
		}

		/// <summary>
		/// This copies every field that is not readonly, private and non-serialized fields
		/// included, whereas Unity's Instantiate copies only serialized fields.
		/// </summary>
		static void CopiarCampos(Component de, Component a, Dictionary<Object, Object> mapa) {
			for (Type t = de.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) f.SetValue(a, Remapear(f.GetValue(de), mapa));
		}

		static object Remapear(object v, Dictionary<Object, Object> mapa) {
			if (v is Object o) { Object n; return mapa.TryGetValue(o, out n) ? n : o; }
			if (v is Array a) {
				Array b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Remapear(a.GetValue(i), mapa), i);
				return b;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) n.Add(Remapear(x, mapa));
				return n;
			}
			return v;
		}
	}
}
