/*
 * A serializable set of sixteen key bindings: primary and secondary keys for four movement
 * directions, three fire actions and jump. Every binding is a private field exposed through a
 * plain get/set property. The constructor calls SetDefault, which rewrites all sixteen fields.
 * Because of that, the values SetDefault assigns override the field initializers wherever the two
 * differ, and here they differ only for the secondary fire keys.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	[System.Serializable]
	public class KeyboardControls 
	{
		//Axis Controll
		private KeyCode primaryAxisUP=KeyCode.UpArrow;
		private KeyCode primaryAxisDown=KeyCode.DownArrow;
		private KeyCode primaryAxisRight=KeyCode.RightArrow;
		private KeyCode primaryAxisLeft=KeyCode.LeftArrow;
		
		/// <summary>
		/// The secondary axis keys are W, S, D and A. SetDefault assigns the same keys.
		/// </summary>
		private KeyCode secondaryAxisUP=KeyCode.W;
		private KeyCode secondaryAxisDown=KeyCode.S;
		private KeyCode secondaryAxisRight=KeyCode.D;
		private KeyCode secondaryAxisLeft=KeyCode.A;
		
		//Fire Controll
		private KeyCode primaryFire1=KeyCode.LeftControl;
		private KeyCode primaryFire2=KeyCode.LeftAlt;
		private KeyCode primaryFire3=KeyCode.LeftShift;
		
		/// <summary>
		/// These mouse-button initializers never reach a new instance, because the constructor's
		/// SetDefault sets all three secondary fire keys to None.
		/// </summary>
		private KeyCode secondaryFire1=KeyCode.Mouse0;
		private KeyCode  secondaryFire2=KeyCode.Mouse1;
		private KeyCode secondaryFire3=KeyCode.Mouse2;
		
		//Jump Controll
		private KeyCode primaryJump=KeyCode.Space;
		/// <summary>
		/// None leaves jump with no second key bound.
		/// </summary>
		private KeyCode secondaryJump=KeyCode.None;
		
		
		
		/// <summary>
		/// Field initializers run first and SetDefault runs after them, so a new object always
		/// holds SetDefault's values.
		/// </summary>
		public KeyboardControls()
		{
			SetDefault();
			
		}
		
		
		
		
		
		/// <summary>
		/// The setters do no validation. Any KeyCode is accepted, including None or a key already
		/// bound to another action.
		/// </summary>
		public KeyCode PrimaryAxisUP {
			get {
				return primaryAxisUP;
			}
			set {
				primaryAxisUP = value;
			}
		}

		public KeyCode PrimaryAxisDown {
			get {
				return primaryAxisDown;
			}
			set {
				primaryAxisDown = value;
			}
		
		}
		
		public KeyCode PrimaryAxisRight {
			get {
				return primaryAxisRight;
			}
			set {
				primaryAxisRight = value;
			}
		}
		
		public KeyCode PrimaryAxisLeft {
			get {
				return primaryAxisLeft;
			}
			set {
				primaryAxisLeft = value;
			}
		
		}
		
		
		
		
		
		
		
		public KeyCode SecondaryAxisUP {
			get {
				return secondaryAxisUP;
			}
			set {
				secondaryAxisUP = value;
			}
		}
		
		public KeyCode SecondaryAxisDown {
			get {
				return secondaryAxisDown;
			}
			set {
				secondaryAxisDown = value;
			}
		
		}
		
		public KeyCode SecondaryAxisRight {
			get {
				return secondaryAxisRight;
			}
			set {
				secondaryAxisRight = value;
			}
		}
		
		public KeyCode SecondaryAxisLeft {
			get {
				return secondaryAxisLeft;
			}
			set {
				secondaryAxisLeft = value;
			}
		
		}
		
		
		
		
		
		public KeyCode PrimaryFire1 {
			get {
				return primaryFire1;
			}
			set {
				primaryFire1 = value;
			}
			
		}
		
		public KeyCode PrimaryFire2 {
			get {
				return primaryFire2;
			}
			set {
				primaryFire2 = value;
			}
		
		}
		public KeyCode PrimaryFire3 {
			get {
				return primaryFire3;
			}
			set {
				primaryFire3 = value;
			}
			
		}
		
		
		
		
		public KeyCode SecondaryFire1 {
			get {
				return secondaryFire1;
			}
			set {
				secondaryFire1 = value;
			}
		}
		
		public KeyCode SecondaryFire2 {
			get {
				return secondaryFire2;
			}
			set {
				secondaryFire2 = value;
			}
		
		}
		public KeyCode SecondaryFire3 {
			get {
				return secondaryFire3;
			}
			set {
				secondaryFire3 = value;
			}
		}
		
		
		
		public KeyCode PrimaryJump {
			get {
				return primaryJump;
			}
			set {
				primaryJump = value;
			}
		}
		
		public KeyCode SecondaryJump {
			get {
				return secondaryJump;
			}
			set {
				secondaryJump = value;
			}
		}
	
		
		
		/// <summary>
		/// Restores all sixteen bindings. The primary keys and the secondary axis keys match the
		/// initializers, and every other secondary binding becomes None.
		/// </summary>
		public void SetDefault()
		{
			//Axis Settings
			 primaryAxisUP=KeyCode.UpArrow;
			 primaryAxisDown=KeyCode.DownArrow;
			 primaryAxisRight=KeyCode.RightArrow;
			 primaryAxisLeft=KeyCode.LeftArrow;
			
			 secondaryAxisUP=KeyCode.W;
			 secondaryAxisDown=KeyCode.S;
			 secondaryAxisRight=KeyCode.D;
			 secondaryAxisLeft=KeyCode.A;
			
			//Fire Controll
			 primaryFire1=KeyCode.LeftControl;
			 primaryFire2=KeyCode.LeftAlt;
			 // This goes through the property setter, which assigns primaryFire3, so the result is
			 // the same as a direct field assignment.
			 PrimaryFire3=KeyCode.LeftShift;
			
			//Jump Controll
			primaryJump=KeyCode.Space;
			
			//Other Settings
			secondaryFire1=KeyCode.None;
			// Unlike the initializers, SetDefault leaves the secondary fire and jump keys unbound.
			secondaryFire2=KeyCode.None;
			secondaryFire3=KeyCode.None;
			secondaryJump=KeyCode.None;
			
		}
	}
}
