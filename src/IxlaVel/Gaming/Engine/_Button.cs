using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Base of the library's buttons.
	/// </summary>
	public abstract class _Button : MonoBehaviour
	{
	}
}
