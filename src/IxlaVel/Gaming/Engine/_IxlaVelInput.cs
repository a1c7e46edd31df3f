using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Touch state read from mouse button 0, which Unity also drives from the first touch.
	/// </summary>
	public static class _IxlaVelInput
	{
		/// <summary>
		/// A point outside every screen rect, given when there is no touch to report.
		/// </summary>
		static readonly Vector2 noTouch = new Vector2(-1000, -1000);

		/// <summary>
		/// True in the frame the touch begins.
		/// </summary>
		public static bool IsTouchDown
		{
			get { return Input.GetMouseButtonDown(0); }
		}

		/// <summary>
		/// True in every frame the touch is held.
		/// </summary>
		public static bool IsTouchPressed
		{
			get { return Input.GetMouseButton(0); }
		}

		/// <summary>
		/// True in the frame the touch ends.
		/// </summary>
		public static bool IsTouchUp
		{
			get { return Input.GetMouseButtonUp(0); }
		}

		/// <summary>
		/// The touch position while held, else a point off the screen.
		/// </summary>
		public static Vector2 TouchPressed
		{
			get { return IsTouchPressed ? new Vector2(Input.mousePosition.x, Input.mousePosition.y) : noTouch; }
		}

		/// <summary>
		/// The touch position in the frame the touch ends, else a point off the screen.
		/// </summary>
		public static Vector2 TouchUp
		{
			get { return IsTouchUp ? new Vector2(Input.mousePosition.x, Input.mousePosition.y) : noTouch; }
		}
	}
}
