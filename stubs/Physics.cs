// Stand-in for the Unity engine's cameras, colliders and physics: a pixel camera, box colliders
// hit by rays, and bodies and wheels whose motion the host gives (nothing is simulated).
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		/// <summary>
		/// One world unit a screen pixel from the camera's position, looking along +z.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(transform.position + new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1));
		}
	}

	public class Collider : Component {
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics {
		/// <summary>
		/// The nearest box collider in the scene that a ray along +z meets within the distance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach(BoxCollider box in Engine.objects.SelectMany(o => o.components.OfType<BoxCollider>())) {
				Vector3 c = box.transform.position + box.center;
				float front = c.z - box.size.z / 2, back = c.z + box.size.z / 2;
				if(System.Math.Abs(ray.origin.x - c.x) > box.size.x / 2 || System.Math.Abs(ray.origin.y - c.y) > box.size.y / 2) continue;
				if(back < ray.origin.z || front > ray.origin.z + distance) continue;
				float z = System.Math.Max(front, ray.origin.z);
				if(z < nearest) {
					nearest = z;
					hit.collider = box;
					hit.point = new Vector3(ray.origin.x, ray.origin.y, z);
				}
			}
			return hit.collider != null;
		}
	}

	public class Rigidbody : Component {
		public Vector3 centerOfMass;
		public float drag;
		public Vector3 velocity;
	}

	public class WheelCollider : Collider {
		public float rpm;
		public float motorTorque;
		public float steerAngle;
	}
}
