using UnityEngine;

/// <summary>
/// Each constructor sets tweenType to its own kind.
/// </summary>
[System.Serializable]
public class TweenPositionObject : BaseTweenObject {
	public Vector3 tweenValue;
	
	private Vector3 _startValue;
	/// <summary>
	/// Unity does not serialize a private field without SerializeField, so only tweenValue is saved
	/// with the object.
	/// </summary>
	public Vector3 startValue { get { return _startValue; } set { _startValue = value; } }

	public TweenPositionObject() {
		tweenType = TweenType.TweenPosition;
	}
}

[System.Serializable]
public class TweenRotationObject : BaseTweenObject {
	public Vector3 tweenValue;
	
	private Vector3 _startValue;
	public Vector3 startValue { get { return _startValue; } set { _startValue = value; } }

	public TweenRotationObject() {
		tweenType = TweenType.TweenRotation;
	}
}

[System.Serializable]
public class TweenAlphaObject : BaseTweenObject {
	/// <summary>
	/// Alpha holds a single float, where position and rotation hold Vector3 values.
	/// </summary>
	public float tweenValue;
	
	private float _startValue;
	public float startValue { get { return _startValue; } set { _startValue = value; } }
	
	public TweenAlphaObject() {
		tweenType = TweenType.TweenAlpha;
	}
}
