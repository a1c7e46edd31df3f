/*
 * Exposes the engine's _Joystick type under a global-namespace name and adds no members of its
 * own.
 */
using UnityEngine;

public class Joystick : IxlaVel.Gaming.Engine._Joystick
 {
	
}
