using UnityEngine;

/// <summary>
/// Base of the tween settings; each subclass fixes tweenType to the value kind it carries.
/// </summary>
[System.Serializable]
public class BaseTweenObject
{
	public TweenType tweenType;
}
