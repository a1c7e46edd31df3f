/*
 * Shared animation vocabulary: callback delegate shapes, easing function signatures, and enums
 * that select playback behaviour, easing curves, tween targets, winding and progress bar layout.
 */
using System;
using UnityEngine;

public delegate void AnimateEventHandler(int id);

public delegate void AnimateInvokeHandler(int id, object param);

public delegate void Animation2DEventHandler(Animation2D source);

public enum Animation2DImportSettings
{
	Simple = 0,
	UseLocalTransfromation = 1
}

[Flags]
public enum AnimationFlags
{
	/// <summary>
	/// Flags combine by bitwise OR, e.g. EVENT_LOOP | EVENT_PING_PONG is 9; EVENT_ONCE is zero, so
	/// it means no flag is set and cannot be tested with a bitwise AND.
	/// </summary>
	EVENT_ONCE = 0,
	EVENT_LOOP = 1,
	EVENT_HIDE_AFTER_STOPPED = 2,
	EVENT_DONT_STOP_WAV = 4,
	EVENT_PING_PONG = 8,
	EVENT_REWIND = 16,
	EVENT_REVERSE = 4096
}

/// <summary>
/// Declared outside any namespace, so code inside IxlaVel.Gaming.Engine resolves AnimationType to
/// that namespace's own enum instead.
/// </summary>
public enum AnimationType : uint
{
	Normal = 0,
	Atlas = 1
}

public enum CloneMode : uint
{
	Default = 0,
	TheSameMaterial = 1
}

/// <summary>
/// After Linear, each curve family takes four consecutive values in the order In, Out, InOut,
/// OutIn, e.g. Quad is 1 to 4 and Bounce is 37 to 40.
/// </summary>
public enum Ease
{
	Linear = 0,
	EaseInQuad = 1,
	EaseOutQuad = 2,
	EaseInOutQuad = 3,
	EaseOutInQuad = 4,
	EaseInCubic = 5,
	EaseOutCubic = 6,
	EaseInOutCubic = 7,
	EaseOutInCubic = 8,
	EaseInQuart = 9,
	EaseOutQuart = 10,
	EaseInOutQuart = 11,
	EaseOutInQuart = 12,
	EaseInQuint = 13,
	EaseOutQuint = 14,
	EaseInOutQuint = 15,
	EaseOutInQuint = 16,
	EaseInSine = 17,
	EaseOutSine = 18,
	EaseInOutSine = 19,
	EaseOutInSine = 20,
	EaseInExpo = 21,
	EaseOutExpo = 22,
	EaseInOutExpo = 23,
	EaseOutInExpo = 24,
	EaseInCirc = 25,
	EaseOutCirc = 26,
	EaseInOutCirc = 27,
	EaseOutInCirc = 28,
	EaseInElastic = 29,
	EaseOutElastic = 30,
	EaseInOutElastic = 31,
	EaseOutInElastic = 32,
	EaseInBack = 33,
	EaseOutBack = 34,
	EaseInOutBack = 35,
	EaseOutInBack = 36,
	EaseInBounce = 37,
	EaseOutBounce = 38,
	EaseInOutBounce = 39,
	EaseOutInBounce = 40
}

public delegate float EaseFloat(float time, float valueStart, float valueEnd, float duration);

public delegate Vector3 EaseVector3(float time, Vector3 valueStart, Vector3 valueEnd, float duration);

[Flags]
public enum FrameFlags
{
	WindingCCW = 1,
	WindingCW = 2
}

[Flags]
public enum ProgressBarFlags
{
	Horizontal = 1,
	Vertical = 2,
	Increment = 4
}

public enum TweenType
{
	TweenPosition = 0,
	TweenRotation = 1,
	TweenAlpha = 2
}

public enum WindingMode
{
	CCW = 0,
	CW = 1
}
