using UnityEngine;

/// <summary>
/// Adds nothing, so the sound effect player can be used from the global namespace.
/// </summary>
public class SFXController : IxlaVel.Gaming.Engine._SFXController
{
}
