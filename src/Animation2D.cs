using UnityEngine;

/// <summary>
/// A 2D animation component; Animation2DEventHandler hands it to the handlers of its events.
/// </summary>
public class Animation2D : MonoBehaviour
{
}
