// Stand-in for Lean Touch (namespace Lean): the finger-tap event and the finger's ray. The host's
// `LeanTouch.Tocar(objeto)` is a one-finger tap over that object.
using System;
using UnityEngine;

namespace Lean {

	public class LeanFinger {
		/// <summary>The ray from the main camera (Physics.Raycast only needs where it starts).</summary>
		public Ray GetRay() { return new Ray(Camera.main.transform.position); }
	}

	public static class LeanTouch {
		public static event Action<LeanFinger> OnFingerTap;

		/// <summary>A tap over `objetivo`: Physics.Raycast hits its collider while OnFingerTap is raised
		/// once.</summary>
		public static void Tocar(GameObject objetivo) {
			if (OnFingerTap == null) return;
			LeanFinger dedo = new LeanFinger();
			Physics.Objetivo = objetivo;
			try {
				foreach (Action<LeanFinger> d in OnFingerTap.GetInvocationList())
					Escena.Ejecutar(d.Target as MonoBehaviour, () => d(dedo));
			} finally {
				Physics.Objetivo = null;
			}
		}

		internal static void Reiniciar() { OnFingerTap = null; }
	}
}
