// Stand-in for the Unity engine (UnityEngine): camera, textures, materials and renderers (nothing is
// drawn; they keep what the scripts set, e.g. the points of a LineRenderer).
using System;

namespace UnityEngine {

	public class Texture : Object { }

	public class Material : Object {
		public Color color = Color.white;

		internal Material(string name) { this.name = name; }
	}

	public class Renderer : Component {
		Material mat;

		public Material material {
			get { if (mat == null) mat = new Material("Default-Material"); return mat; }
			set { mat = value; }
		}
	}

	public class LineRenderer : Renderer {
		Vector3[] puntos = new Vector3[0];
		public float startWidth = 1f, endWidth = 1f;
		public Color startColor = Color.white, endColor = Color.white;

		public int positionCount {
			get { return puntos.Length; }
			set { Array.Resize(ref puntos, Math.Max(0, value)); }
		}
		public void SetVertexCount(int count) { positionCount = count; }
		public void SetPosition(int index, Vector3 position) {
			if (index < 0 || index >= puntos.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
			puntos[index] = position;
		}
		public Vector3 GetPosition(int index) { return puntos[index]; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60f;

		/// <summary>The Camera of the object named "Main Camera" (made where missing).</summary>
		public static Camera main {
			get {
				GameObject g = Escena.Buscar("Main Camera", false) ?? new GameObject("Main Camera") { deEscena = true };
				return g.GetComponent<Camera>() ?? g.AddComponent<Camera>();
			}
		}
	}
}
