using UnityEngine;
using IxlaVel.Gaming.Engine;

/// <summary>
/// Sits on a music wheel's slider ring; the wheel records here which way the ring last moved.
/// </summary>
public class TextZero : MonoBehaviour
{
	/// <summary>
	/// Forward while the value grows, Reverse while it shrinks.
	/// </summary>
	public RotaionDirection RotationMode;
}
