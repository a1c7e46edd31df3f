using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Shared helpers of the engine library: saving and loading data, the connection check, screen
	/// rects of objects and the lists that redraw and reset the menu items' tap rects.
	/// </summary>
	public static class GameEngine
	{
		/// <summary>
		/// Recomputes a tap rect.
		/// </summary>
		public delegate void DrawRectDelegate();

		/// <summary>
		/// Clears a tap rect.
		/// </summary>
		public delegate void ResetRectDelegate();

		/// <summary>
		/// Every menu item adds its DrawRect here in Start.
		/// </summary>
		public static List<DrawRectDelegate> DrawRects = new List<DrawRectDelegate>();

		/// <summary>
		/// Every menu item adds its ResetRect here in Start.
		/// </summary>
		public static List<ResetRectDelegate> ResetRects = new List<ResetRectDelegate>();

		static Dictionary<Type, XmlSerializer> serializers = new Dictionary<Type, XmlSerializer>();

		/// <summary>
		/// Serializes an object to text.
		/// </summary>
		/// <param name="type">type of the object</param>
		/// <param name="data">the object</param>
		/// <param name="serializationType">only XML is supported</param>
		/// <returns>the XML text</returns>
		public static string Serialize(Type type, object data, SerializationType serializationType)
		{
			if (serializationType != SerializationType.XML)
			{
				throw new NotSupportedException("Only XML serialization is supported.");
			}
			XmlSerializer serializer = GetSerializer(type);
			using (StringWriter writer = new StringWriter())
			{
				serializer.Serialize(writer, data);
				return writer.ToString();
			}
		}

		/// <summary>
		/// Rebuilds an object from text written by Serialize.
		/// </summary>
		/// <param name="type">type of the object</param>
		/// <param name="data">the XML text</param>
		/// <param name="serializationType">only XML is supported</param>
		/// <returns>the object</returns>
		public static object Deserialize(Type type, string data, SerializationType serializationType)
		{
			if (serializationType != SerializationType.XML)
			{
				throw new NotSupportedException("Only XML serialization is supported.");
			}
			XmlSerializer serializer = GetSerializer(type);
			using (StringReader reader = new StringReader(data))
			{
				return serializer.Deserialize(reader);
			}
		}

		/// <summary>
		/// The serializer of type. .NET's generated serializers fail on some shapes that Unity's
		/// handle, such as the arrays of List&lt;List&lt;bool&gt;&gt; in storedetails. Then the
		/// runtime is switched, for the rest of the run, to its reflection-based serializers, which
		/// write the same XML.
		/// </summary>
		static XmlSerializer GetSerializer(Type type)
		{
			XmlSerializer serializer;
			if (serializers.TryGetValue(type, out serializer))
			{
				return serializer;
			}
			try
			{
				serializer = new XmlSerializer(type);
			}
			catch (NullReferenceException)
			{
				PropertyInfo mode = typeof(XmlSerializer).GetProperty("Mode", BindingFlags.Static | BindingFlags.NonPublic);
				mode.SetValue(null, Enum.Parse(mode.PropertyType, "ReflectionOnly"));
				serializer = new XmlSerializer(type);
			}
			serializers[type] = serializer;
			return serializer;
		}

		/// <summary>
		/// Saves text in PlayerPrefs under key.
		/// </summary>
		public static bool SavePlayerData(string key, string data)
		{
			PlayerPrefs.SetString(key, data);
			return true;
		}

		/// <summary>
		/// Reads the text saved under key. Returns false, leaving data as it is, when the key is
		/// missing.
		/// </summary>
		public static bool LoadPlayerData(string key, ref string data)
		{
			if (!PlayerPrefs.HasKey(key))
			{
				return false;
			}
			data = PlayerPrefs.GetString(key);
			return true;
		}

		/// <summary>
		/// True when the device reaches a network of any kind.
		/// </summary>
		public static bool IsInternetConnection()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		/// <summary>
		/// The screen rect covered by the object's renderer bounds as seen by cam, in the
		/// coordinates of Input.mousePosition (origin at the bottom left).
		/// </summary>
		public static Rect GetBoundingRect(Transform target, Camera cam)
		{
			Bounds bounds = target.GetComponent<Renderer>().bounds;
			Vector3 min = bounds.min, max = bounds.max;
			float xMin = float.MaxValue, yMin = float.MaxValue, xMax = float.MinValue, yMax = float.MinValue;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
				Vector3 point = cam.WorldToScreenPoint(corner);
				xMin = Mathf.Min(xMin, point.x);
				yMin = Mathf.Min(yMin, point.y);
				xMax = Mathf.Max(xMax, point.x);
				yMax = Mathf.Max(yMax, point.y);
			}
			return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
		}

		/// <summary>
		/// Copies every entry of source into target under prefix + key. The entries of a nested
		/// dictionary are copied too, under prefix + key + "." + their key; the nested dictionary
		/// itself stays under its own key.
		/// </summary>
		public static void ReGenHashTableData(IDictionary<string, object> source, ref Dictionary<string, object> target, string prefix)
		{
			if (source == null)
			{
				return;
			}
			foreach (KeyValuePair<string, object> entry in source)
			{
				target[prefix + entry.Key] = entry.Value;
				IDictionary<string, object> nested = entry.Value as IDictionary<string, object>;
				if (nested != null)
				{
					ReGenHashTableData(nested, ref target, prefix + entry.Key + ".");
				}
			}
		}

		/// <summary>
		/// Coroutine that waits the given seconds.
		/// </summary>
		public static IEnumerator Wait(float seconds)
		{
			yield return new WaitForSeconds(seconds);
		}
	}
}
