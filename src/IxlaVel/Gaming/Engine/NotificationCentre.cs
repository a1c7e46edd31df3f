using System.Collections.Generic;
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
		/// Sends the notification to each of its observers by the message named after it (the method
		/// gets the notification when it takes one argument). Destroyed observers are dropped.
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
				observer.SendMessage(notification.Name, notification);
			}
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
