using System.Collections;
using UnityEngine;
using IxlaVel.Gaming.Engine;

/// <summary>
/// A menu that turns its items (ChildRotation children) about z. Each item reads the slots and
/// sizes from here; tapping an item off the front slot sends Rotate with that slot's step.
/// </summary>
public class SuperRidesMenu : MonoBehaviour
{
	/// <summary>
	/// World positions of the item slots.
	/// </summary>
	public Vector3[] TouchPositions;

	/// <summary>
	/// Index of the front slot in TouchPositions; the next slot must exist too.
	/// </summary>
	public int TouchPosition;

	/// <summary>
	/// Degrees to turn when the item in slot i is tapped, in step with TouchPositions.
	/// </summary>
	public int[] DegreeSteps;

	/// <summary>
	/// When set, items shrink with their distance from the front slot.
	/// </summary>
	public bool IsDistBaseSize;

	/// <summary>
	/// Scale of the front item.
	/// </summary>
	public float SelectedScale = 1;

	/// <summary>
	/// Scale of the other items.
	/// </summary>
	public float RegularScale = 1;

	/// <summary>
	/// When set, the front item's name replaces the title text.
	/// </summary>
	public bool IsReplaceTitle;

	/// <summary>
	/// Seconds a turn takes.
	/// </summary>
	const float TURN_TIME = 0.25f;

	/// <summary>
	/// Turns the menu by degrees about z over TURN_TIME. Every tap rect is cleared first, so no
	/// tap lands mid-turn, and drawn again at the new places once the turn ends.
	/// </summary>
	/// <param name="degrees">the step of the tapped slot</param>
	public void Rotate(int degrees)
	{
		StartCoroutine(Turn(degrees));
	}

	IEnumerator Turn(int degrees)
	{
		foreach (GameEngine.ResetRectDelegate resetRect in GameEngine.ResetRects.ToArray())
		{
			if (IsLive(resetRect.Target))
			{
				resetRect();
			}
		}
		// The items keep their slots until the next frame, so the tapped item cannot match a
		// second slot in the same frame.
		Quaternion start = transform.localRotation;
		float elapsed = 0;
		while (elapsed < TURN_TIME)
		{
			transform.localRotation = start * Quaternion.Euler(0, 0, degrees * elapsed / TURN_TIME);
			yield return null;
			elapsed += Time.deltaTime;
		}
		transform.localRotation = start * Quaternion.Euler(0, 0, degrees);
		foreach (GameEngine.DrawRectDelegate drawRect in GameEngine.DrawRects.ToArray())
		{
			if (IsLive(drawRect.Target))
			{
				drawRect();
			}
		}
	}

	/// <summary>
	/// False for the items of a scene that has been unloaded.
	/// </summary>
	static bool IsLive(object target)
	{
		Object item = target as Object;
		return !(target is Object) || item != null;
	}
}
