// Stand-in for UnityEngine.Collider and UnityEngine.CharacterController: no physics world; the ground is the parent's plane y = 0.
namespace UnityEngine {
	public class Collider : Component {
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider {
		// Set by Move: true when the last move ended on the ground.
		public bool isGrounded { get; private set; }

		// Moves the object by motion; a move that would go below the ground stops on it.
		public CollisionFlags Move(Vector3 motion) {
			Vector3 p = transform.localPosition + motion;
			isGrounded = p.y <= 0 && motion.y <= 0;
			if (p.y < 0) p = new Vector3(p.x, 0, p.z);
			transform.localPosition = p;
			return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
		}
	}
}
