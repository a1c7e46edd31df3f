// Stand-in for Prime31's Facebook plugin on Android: signs in the account the host or a test handed it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public enum HTTPVerb { GET }

	public class P31Error
	{
		public string message;

		public P31Error(string message)
		{
			this.message = message;
		}

		public override string ToString()
		{
			return message;
		}
	}

	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;

		internal static void Opened()
		{
			if (sessionOpenedEvent != null)
				sessionOpenedEvent();
		}

		internal static void Failed(string message)
		{
			if (loginFailedEvent != null)
				loginFailedEvent(new P31Error(message));
		}
	}

	public static class FacebookAndroid
	{
		/// <summary>The account on this device: e-mail, first_name, last_name, picture url. Null when none.</summary>
		public static Dictionary<string, string> Account;
		public static bool SessionOpen;

		/// <summary>Host/test: the Facebook account on this device (null e-mail: none).</summary>
		public static void SetAccount(string email, string firstName, string lastName, string pictureUrl)
		{
			Account = email == null ? null : new Dictionary<string, string>
			{
				{ "email", email }, { "first_name", firstName }, { "last_name", lastName }, { "picture", pictureUrl }
			};
			SessionOpen = false;
		}

		public static void init(bool printKeyHash)
		{
		}

		public static void loginWithReadPermissions(string[] permissions)
		{
			if (Account == null)
			{
				Host.Show("facebook", "login failed: no account");
				FacebookManager.Failed("no account");
				return;
			}
			SessionOpen = true;
			Host.Show("facebook", "signed in as " + Account["email"] + " (" + string.Join(", ", permissions) + ")");
			FacebookManager.Opened();
		}

		public static void logout()
		{
			if (SessionOpen)
				Host.Show("facebook", "logged out");
			SessionOpen = false;
		}
	}

	public class Facebook
	{
		public static Facebook instance = new Facebook();

		/// <summary>Answers "me?fields=a,b,..." from the signed-in account; fields it does not hold are left out, as Facebook does.</summary>
		public void graphRequest(string graphPath, HTTPVerb httpMethod, Action<string, object> completionHandler)
		{
			Dictionary<string, string> account = FacebookAndroid.Account;
			if (!FacebookAndroid.SessionOpen || account == null)
			{
				completionHandler("no open session", null);
				return;
			}
			// Only "me" and "me?fields=..." are answered here; any other path gets an error
			// string, where the real plugin sends the request to the Graph API.
			if (!(graphPath == "me" || graphPath.StartsWith("me?fields=")))
			{
				completionHandler("unsupported request: " + graphPath, null);
				return;
			}
			string fields = graphPath == "me" ? "id,name" : graphPath.Substring("me?fields=".Length);
			var result = new Dictionary<string, object>();
			foreach (string field in fields.Split(','))
			{
				string name = field.Split('.', '(')[0];
				switch (name)
				{
					// The same fixed id is returned for every account, where the Graph API gives
					// the signed-in user's own id.
					case "id": result[name] = "100000000000001"; break;
					case "name": result[name] = account["first_name"] + " " + account["last_name"]; break;
					case "email":
					case "first_name":
					case "last_name": result[name] = account[name]; break;
					case "picture":
						var data = new Dictionary<string, object> { { "url", account["picture"] }, { "is_silhouette", false } };
						result[name] = new Dictionary<string, object> { { "data", data } };
						break;
				}
			}
			completionHandler(null, result);
		}
	}
}
