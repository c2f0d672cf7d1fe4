// Stand-in for UnityEngine.Camera: no rendering; projects points with the camera's transform onto the Screen.
namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public int cullingMask = -1;

		// The enabled cameras of active objects.
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }

		// The first enabled camera tagged "MainCamera".
		public static Camera main {
			get {
				foreach (Camera c in allCameras) if (c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		// x, y in pixels from the bottom left; z the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = p.z * HalfTan();
			float w = h * Screen.width / Screen.height;
			return new Vector3((p.x / w + 1) * 0.5f * Screen.width, (p.y / h + 1) * 0.5f * Screen.height, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float h = position.z * HalfTan();
			float w = h * Screen.width / Screen.height;
			Vector3 p = new Vector3((position.x / Screen.width * 2 - 1) * w, (position.y / Screen.height * 2 - 1) * h, position.z);
			return transform.position + transform.rotation * p;
		}

		float HalfTan() { return (float)System.Math.Tan(fieldOfView * System.Math.PI / 360); }
	}
}
