/*
 * A serializable holder for four per-input sensitivity multipliers; both the constructor and
 * SetDefault set each of them to 1.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	[System.Serializable]
	public class ControlSensevity 
	{
		public float TiltSensevity = 1;
		public float JoystickSensevity = 1;
		public float PadelSensevity = 1;
		public float KeyboardSensevity = 1;
			public ControlSensevity()
			{
				SetDefault();
			}
		
		public void SetDefault()
		{
			TiltSensevity = 1;
			JoystickSensevity = 1;
			PadelSensevity = 1;
			KeyboardSensevity = 1;
		}
	}
}
