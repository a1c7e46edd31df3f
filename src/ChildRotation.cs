using UnityEngine;

/// <summary>
/// Adds nothing, so the menu item can be used from the global namespace.
/// </summary>
public class ChildRotation : IxlaVel.Gaming.Engine._ChildRotation
{
}
