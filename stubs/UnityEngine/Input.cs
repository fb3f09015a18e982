// Stand-in for the Unity engine (UnityEngine): touch input, fed by the host with Input.Simular.
namespace UnityEngine {

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		static Touch[] toques = new Touch[0];

		public static Touch[] touches { get { return (Touch[])toques.Clone(); } }
		public static int touchCount { get { return toques.Length; } }
		public static Touch GetTouch(int index) { return toques[index]; }

		/// <summary>The touches that the scripts read during the next frame (Escena.Frame clears them).</summary>
		public static void Simular(params Touch[] toques) { Input.toques = (Touch[])toques.Clone(); }

		internal static void Limpiar() { toques = new Touch[0]; }
	}
}
