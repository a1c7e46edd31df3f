using System;
using UnityEngine;
using IxlaVel.Gaming.Engine.IO;

namespace IxlaVel.Gaming.Engine
{
    [Serializable]
    public enum ButtonType
    {
        Ray,
        Rect
    }

    [Serializable]
    public enum MessageBoxStyle
    {
        YesNo,
        Ok,
        OkCancel,
        YesOkNo       
    }

    [Serializable]
    public enum MessageBoxType
    {
        Information,
        Warning,
        Error
    }

    [Serializable]
    public enum MessageResult
    {
        Yes,
        No,
        Ok,
        Cancel
    }


    [Serializable]
    public enum SearchOption
    {
        /// <summary>
        /// Only Equal is numbered and the rest follow in order, so IN is 12. Inserting a member
        /// shifts every later value.
        /// </summary>
        Equal = 0,
        NotEqual,
        StartWith,
        EndWith,
        Contians,
        NotContains,
        NotStartWith,
        NotEndWith,
        Greater,
        Less,
        GreaterOrEqual,
        LessOrEqual,
        IN
    }

    /// <summary>
    /// Enum for Packet Serialization types 
    /// </summary>
    [Serializable]
    public enum SerializationType
    {
        /// <summary>
        /// For XML Serialization XML
        /// </summary>
        XML = 0,

        /// <summary>
        /// For Binary Serialization
        /// </summary>
        Binary
    }

    /// <summary>
    /// A global enum also named AnimationType exists. Code inside this namespace gets this one,
    /// while other code must qualify it to reach it.
    /// </summary>
    public enum AnimationType
    {
        /// <summary>
        /// Animation type: Fixed == 0, TRegular = 1
        /// </summary>
        Fixed=0,
        Regular = 1
    }
    /// <summary>
    /// Enumeration of Menu touch bahaveor, does it execute on pit-point or selection-tap
    /// </summary>
    [Serializable]
    public enum MenuExecutation
    {
        /// <summary>
        /// Execution will happen on tap selection
        /// </summary>
		SelectionTap=0,
        /// <summary>
        /// Execution will happen on Pit-Point level (When player lefts the menu button by finger unique id)
        /// </summary>
		PitPoint=1,

        /// <summary>
        /// Menu button have both the behavior
        /// </summary>
		Both=2
	}
    /// <summary>
    /// Zone bordet type for touch zone calculation on the basis of base defined by TouchZoneBorderBase
    /// </summary>
    [Serializable]
    public enum TouchZoneBorderBase
    {
        /// <summary>
        /// None is 0, which is the value of an unset field.
        /// </summary>
        None,
        /// <summary>
        /// Zone touch will be calculated with terms of screen size
        /// </summary>
        ScreenSize,
        /// <summary>
        /// Zone touch will be calculated with terms of rect size
        /// </summary>
        RectSize
    }

	/// <summary>
	/// Screen touch zone type for touch detection on the basis of TouchZoneBorderBase
	/// </summary>
	[Serializable]
	public enum ScreenTouchZoneType
	{
		/// <summary>
		/// Explicit numbers keep each zone's value fixed if members are added.
		/// </summary>
		None=0,
		Horizontal=1,
		HorizontalLeft=2,
		HorizontalRight=3,
		Vertical=4,
		VerticalBottam=5,
		VerticalTop=6,
		TopLeftCorner=7,
		TopRightCorner=8,
		BottomLeftCorner=9,
		BottomRightCorner=10

	}


    /// <summary>
    /// Enumeration of Rotation Direction options
    /// </summary>
    [Serializable]
    public enum RotaionDirection
    {
        /// <summary>
        /// Rotation will be done on the positive(Forward) angle (it follows right hand rule)
        /// </summary>
        Forward,

        /// <summary>
        /// Rotaion will be done on the Negative(Reverse) angle (it follows right hand rule)
        /// </summary>
        Reverse

    }
}
