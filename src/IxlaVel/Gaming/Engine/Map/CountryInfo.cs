/*
 * Pairs a country's name with its code as two strings.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine.Map
{
	public struct CountryInfo
	{
		public string CountryName;
		public string CountryCode;
		
	}
}
