// Stand-in for the Unity engine (UnityEngine): colliders and raycasts. No geometry: a ray hits the
// collider of Physics.Objetivo, the object the host's tap is over.
using System.Linq;

namespace UnityEngine {

	public class Collider : Component { }

	public class BoxCollider : Collider { }

	public struct RaycastHit {
		public Collider collider { get; internal set; }
	}

	public struct LayerMask {
		public int value;

		public static implicit operator LayerMask(int mask) { return new LayerMask { value = mask }; }
		public static implicit operator int(LayerMask mask) { return mask.value; }
	}

	public static class Physics {
		/// <summary>The object under the tap (set by the host, e.g. through Lean.LeanTouch.Tocar).</summary>
		public static GameObject Objetivo;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = default(RaycastHit);
			GameObject g = Objetivo;
			if (!Object.Vivo(g) || !g.activeInHierarchy || ((1 << g.layer) & layerMask) == 0) return false;
			Collider c = g.GetComponents<Collider>().FirstOrDefault();
			if (c == null || Vector3.Distance(ray.origin, g.transform.position) > maxDistance) return false;
			hitInfo = new RaycastHit { collider = c };
			return true;
		}
	}
}
