/*
 * Describes one adjustment: which GameObject, which property, added or subtracted, along which
 * axes, scaled by a multiplier.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	[System.Serializable]
	public class UIObject
	{
		public GameObject ObjectToSet;
		public SettingOption Option;
		public SettingMode Mode;
		public AxisToSet Axis;
		public float SetMultiplier=1.0f;

	}

	public enum SettingOption
	{
		None=0,
		Position=1,
		Rotation=2,
		Scale=3,
		CameraFoV=4
	}

	public enum SettingMode
	{
		Addition = 0,
		Subtraction = 1
	}

	public enum AxisToSet
	{
		X = 0,
		Y = 1,
		Z = 2,
		XY = 3,
		XZ = 4,
		YZ = 5,
		XYZ = 6
	}



}
