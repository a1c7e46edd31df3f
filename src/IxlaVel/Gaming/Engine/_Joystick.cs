using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Base of the library's joysticks.
	/// </summary>
	public abstract class _Joystick : MonoBehaviour
	{
	}
}
