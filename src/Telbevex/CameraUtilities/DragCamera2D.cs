/*
 * Pans the camera while the primary mouse button is held down.
 */
using UnityEngine;
namespace Telbevex.CameraUtilities
{
	public class DragCamera2D : MonoBehaviour
	{
		private void Update()
		{
			if (Input.GetMouseButtonDown(0))
			{
				this.drag = true;
				this.lastPos = GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
			}
			if (this.drag)
			{
				Vector2 mousePos = GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
				// Moving by the world-space difference brings the world point grabbed at press
				// time back under the cursor, so lastPos is deliberately left unchanged.
				GetComponent<Camera>().transform.position += (Vector3)(this.lastPos - mousePos);
			}
			if (Input.GetMouseButtonUp(0))
			{
				this.drag = false;
			}
		}

		public void reset()
		{
			this.lastPos = GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
		}

		private Vector2 lastPos;

		private bool drag;
	}
}
