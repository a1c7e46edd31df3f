using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Posts named notifications to the components that observe that name.
	/// </summary>
	public static class NotificationCentre
	{
		static Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

		/// <summary>
		/// Registers observer for notifications called name. Posting name calls the observer's
		/// method of the same name.
		/// </summary>
		public static void AddObserver(Component observer, string name)
		{
			List<Component> list;
			if (!observers.TryGetValue(name, out list))
			{
				list = new List<Component>();
				observers[name] = list;
			}
			if (!list.Contains(observer))
			{
				list.Add(observer);
			}
		}

		/// <summary>
		/// Calls the method named after the notification on each of its observers, passing the
		/// notification when the method takes one argument. Destroyed observers are dropped.
		/// </summary>
		public static void PostNotification(Notification notification)
		{
			List<Component> list;
			if (!observers.TryGetValue(notification.Name, out list))
			{
				return;
			}
			list.RemoveAll(observer => observer == null);
			foreach (Component observer in list.ToArray())
			{
				MethodInfo method = FindMethod(observer.GetType(), notification.Name);
				if (method == null)
				{
					continue;
				}
				method.Invoke(observer, method.GetParameters().Length == 1 ? new object[] { notification } : null);
			}
		}

		static MethodInfo FindMethod(System.Type type, string name)
		{
			for (; type != null; type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == name && method.GetParameters().Length <= 1)
					{
						return method;
					}
				}
			}
			return null;
		}
	}

	/// <summary>
	/// A named message from sender, with optional data.
	/// </summary>
	public class Notification
	{
		public object Sender;
		public string Name;
		public object Data;

		public Notification(object sender, string name)
			: this(sender, name, null)
		{
		}

		public Notification(object sender, string name, object data)
		{
			Sender = sender;
			Name = name;
			Data = data;
		}
	}

	/// <summary>
	/// The data a menu item sends with its action.
	/// </summary>
	public class NotificationData
	{
		public string Key;
		public string Value;
		public MenuExecutation ExecutionType;

		public NotificationData(string key, string value, MenuExecutation executionType)
		{
			Key = key;
			Value = value;
			ExecutionType = executionType;
		}
	}
}
