// Stand-in for Lean Touch (namespace Lean): the finger-tap event and the finger's ray. The host's
// `LeanTouch.Tocar(objeto)` is a one-finger tap over that object.
using System;
using UnityEngine;

namespace Lean {

	public class LeanFinger {
		public Vector2 ScreenPosition;

		/// <summary>The ray from the main camera through the finger.</summary>
		public Ray GetRay() { return Camera.main.ScreenPointToRay(ScreenPosition); }
	}

	public static class LeanTouch {
		public static event Action<LeanFinger> OnFingerTap;

		/// <summary>A tap over `objetivo` (the centre of the screen): Physics.Raycast hits its collider
		/// while OnFingerTap is raised once.</summary>
		public static void Tocar(GameObject objetivo) {
			if (OnFingerTap == null) return;
			LeanFinger dedo = new LeanFinger { ScreenPosition = new Vector2(Screen.width / 2f, Screen.height / 2f) };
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
