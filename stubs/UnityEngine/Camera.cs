// Stand-in for Unity's Camera and Screen; not the real UnityEngine. Only orthographic projection is
// modelled (the flag is kept, not used): cameras look down +z without rotation; the screen is 1280x720 pixels.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;

		// The enabled camera on an object tagged "MainCamera", else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (!c.enabled) continue;
					if (c.CompareTag("MainCamera")) return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// z of the screen point is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 cam = transform.position;
			return new Vector3(
				cam.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
				cam.y + (position.y / Screen.height * 2f - 1f) * orthographicSize,
				cam.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 cam = transform.position;
			return new Vector3(
				((position.x - cam.x) / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width,
				((position.y - cam.y) / orthographicSize + 1f) * 0.5f * Screen.height,
				position.z - cam.z);
		}

		// Orthographic: from the point on the camera's plane, straight ahead (+z).
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), Vector3.forward);
		}
	}
}
