using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.Json;

public class WebServiceManager : IxlaVel.Gaming.Engine.GoKart._WebServiceManagerBase
{
}

namespace IxlaVel.Gaming.Engine.GoKart
{
	/// <summary>
	/// Blocking calls to the game's web service: each is one GET of ServiceURL with Key, Action and
	/// the call's fields as query parameters, answered by a JSON object whose "status" is the result
	/// code. A server that cannot be reached, or an answer that cannot be read, gives 300 (no
	/// connection).
	/// </summary>
	public abstract class _WebServiceManagerBase
	{
		#region Attributes

		public const string DefaultServiceURL = "http://api.game-service.example/api.php";
		public const int NoConnection = 300;

		public static string ServiceURL = DefaultServiceURL;
		public static string Key = "YOUR_API_KEY";

		#endregion

		#region Public Methods

		/// <summary>207 when an account has this e-mail, 204 when none.</summary>
		public static int IsUserExists(string email)
		{
			return Call("IsUserExists", null, "EmailID", email);
		}

		/// <summary>101 when created, 207 when the e-mail is taken. regType is "EMail" or "Facebook".</summary>
		public static int CreateProfile(string firstName, string lastName, string email, string password, string regType)
		{
			return Call("CreateProfile", null, "Firstname", firstName, "Lastname", lastName, "EmailID", email, "Password", password, "RegType", regType);
		}

		/// <summary>100 with UserID, EmailID, Firstname, Lastname, datetime and Verified in data; 201 wrong password; 204 no account.</summary>
		public static int LoginUser(string email, string password, ref IDictionary<string, string> data)
		{
			return Call("LoginUser", data, "EmailID", email, "Password", password);
		}

		public static int ForgetPassword(string email)
		{
			return Call("ForgetPassword", null, "EmailID", email);
		}

		public static int RegisterDevice(string email, string appID, string deviceToken, string macAddress, string ipAddress, string country, string language)
		{
			return Call("RegisterDevice", null, "EmailID", email, "AppID", appID, "DeviceToken", deviceToken, "MACAddress", macAddress,
				"IPAddress", ipAddress, "Country", country, "Language", language);
		}

		/// <summary>220 with TimeExceed ("No" while the grace period lasts) in data when the account is not verified.</summary>
		public static int IsUserVerified(string email, ref Dictionary<string, string> data)
		{
			return Call("IsUserVerified", data, "EmailID", email);
		}

		/// <summary>109 when the verification mail is sent again, 309 when not.</summary>
		public static int ResendVerification(string email)
		{
			return Call("ResendVerification", null, "EmailID", email);
		}

		/// <summary>302 when the names are not updated.</summary>
		public static int UpdateProfile(string firstName, string lastName, string email, string userID)
		{
			return Call("UpdateProfile", null, "Firstname", firstName, "Lastname", lastName, "EmailID", email, "UserID", userID);
		}

		/// <summary>103 when the password is changed.</summary>
		public static int ChangePassword(string email, string oldPassword, string newPassword, string userID)
		{
			return Call("ChangePassword", null, "EmailID", email, "OldPassword", oldPassword, "NewPassword", newPassword, "UserID", userID);
		}

		/// <summary>
		/// Downloads url and returns the JSON field key as text (empty when the answer has none). A url
		/// on the default service address goes to ServiceURL instead. A WebException reaches the caller.
		/// </summary>
		public static string IPAddressFromURL(string url, string key)
		{
			if (url.StartsWith(DefaultServiceURL))
			{
				url = ServiceURL + url.Substring(DefaultServiceURL.Length);
			}
			string json;
			using (var client = new WebClient())
			{
				json = client.DownloadString(url);
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					JsonElement value;
					if (document.RootElement.ValueKind == JsonValueKind.Object && document.RootElement.TryGetProperty(key, out value))
					{
						return value.ToString();
					}
				}
			}
			catch (JsonException)
			{
			}
			return string.Empty;
		}

		#endregion

		#region Private Methods

		/// <summary>Sends action with the (name, value) pairs in fields; copies every other field of the answer into data when given.</summary>
		private static int Call(string action, IDictionary<string, string> data, params string[] fields)
		{
			var url = new StringBuilder(ServiceURL);
			url.Append("?Key=").Append(Uri.EscapeDataString(Key)).Append("&Action=").Append(action);
			for (int i = 0; i < fields.Length; i += 2)
			{
				url.Append('&').Append(fields[i]).Append('=').Append(Uri.EscapeDataString(fields[i + 1] ?? string.Empty));
			}
			try
			{
				string json;
				using (var client = new WebClient())
				{
					json = client.DownloadString(url.ToString());
				}
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					int status = int.Parse(document.RootElement.GetProperty("status").ToString());
					if (data != null)
					{
						foreach (JsonProperty property in document.RootElement.EnumerateObject())
						{
							if (property.Name != "status")
							{
								data[property.Name] = property.Value.ToString();
							}
						}
					}
					return status;
				}
			}
			catch (Exception e) when (e is WebException || e is JsonException || e is FormatException || e is KeyNotFoundException || e is InvalidOperationException)
			{
				return NoConnection;
			}
		}

		#endregion
	}
}
