using UnityEngine;

/// <summary>
/// Adds nothing, so the share component can be used from the global namespace.
/// </summary>
public class SocialShare : IxlaVel.Gaming.Engine._SocialShare
{
}
