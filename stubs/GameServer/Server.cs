// Stand-in for the game's web server (api.php): accounts kept in memory, answered over HTTP on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
	public class Account
	{
		public string UserID, EmailID, Firstname, Lastname, Password, RegType;
		public DateTime Created = DateTime.UtcNow;
		public bool Verified;
		/// <summary>The last RegisterDevice call's fields (AppID, DeviceToken, MACAddress, IPAddress, Country, Language).</summary>
		public Dictionary<string, string> Device = new Dictionary<string, string>();
	}

	/// <summary>
	/// GET BaseUrl/api.php?Key=..&amp;Action=..&amp;field=.. answers {"status":"NNN", ...}; BaseUrl/photo.png is a blank
	/// 1x1 picture. No mail is sent: an e-mail account stays unverified until a test sets Verified.
	/// Status codes: 100 logged in, 101 created, 102 profile updated, 103 password changed, 104 password
	/// reset sent, 105 device registered, 108 verified, 109 verification sent; 201 wrong password, 204 no
	/// such account, 207 account exists, 220 not verified (TimeExceed "Yes" once VerificationGrace has
	/// passed since creation, else "No"), 302 update failed, 303 password change failed, 309 nothing to
	/// verify, 400 unknown action.
	/// </summary>
	public static class Server
	{
		/// <summary>Accounts by e-mail (case ignored); tests may read, add or change them.</summary>
		public static Dictionary<string, Account> Accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
		public static TimeSpan VerificationGrace = TimeSpan.FromDays(3);
		/// <summary>"http://127.0.0.1:PORT" while running.</summary>
		public static string BaseUrl { get; private set; }
		public static string Url { get { return BaseUrl + "/api.php"; } }
		public static string PhotoUrl { get { return BaseUrl + "/photo.png"; } }

		static readonly byte[] photo = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
		static HttpListener listener;
		static int lastUserID;

		/// <summary>Starts listening on a free port (once; later calls return the same url) and returns Url.</summary>
		public static string Start()
		{
			if (listener != null)
				return Url;
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			BaseUrl = "http://127.0.0.1:" + port;
			HttpListener running = listener;
			new Thread(() => Serve(running)) { IsBackground = true, Name = "GameServer" }.Start();
			return Url;
		}

		public static void Stop()
		{
			if (listener == null)
				return;
			listener.Close();
			listener = null;
			BaseUrl = null;
		}

		static void Serve(HttpListener running)
		{
			while (running.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = running.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				HttpListenerResponse response = context.Response;
				try
				{
					byte[] body;
					string path = context.Request.Url.AbsolutePath;
					if (path == "/photo.png")
					{
						body = photo;
						response.ContentType = "image/png";
					}
					else if (path == "/api.php")
					{
						Dictionary<string, string> answer;
						lock (Accounts)
							answer = Act(context.Request.QueryString, context.Request.RemoteEndPoint.Address.ToString());
						body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
						response.ContentType = "application/json";
					}
					else
					{
						response.StatusCode = 404;
						body = new byte[0];
					}
					response.OutputStream.Write(body, 0, body.Length);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("GameServer: " + e.Message);
					response.StatusCode = 500;
				}
				finally
				{
					response.Close();
				}
			}
		}

		static Dictionary<string, string> Status(string code)
		{
			return new Dictionary<string, string> { { "status", code } };
		}

		static Dictionary<string, string> Act(NameValueCollection q, string remoteAddress)
		{
			string action = q["Action"], email = q["EmailID"] ?? string.Empty;
			if (action == "ip2details")
				return new Dictionary<string, string> { { "ip", remoteAddress } };

			Account account;
			Accounts.TryGetValue(email, out account);
			switch (action)
			{
				case "IsUserExists":
					return Status(account != null ? "207" : "204");

				case "CreateProfile":
					if (account != null)
						return Status("207");
					string regType = q["RegType"] ?? "EMail";
					Accounts[email] = new Account
					{
						UserID = (++lastUserID).ToString(), EmailID = email, Firstname = q["Firstname"], Lastname = q["Lastname"],
						Password = q["Password"] ?? string.Empty, RegType = regType, Verified = regType == "Facebook"
					};
					return Status("101");

				case "LoginUser":
					if (account == null)
						return Status("204");
					if (account.Password == string.Empty || account.Password != q["Password"])
						return Status("201");
					var data = Status("100");
					data["UserID"] = account.UserID;
					data["EmailID"] = account.EmailID;
					data["Firstname"] = account.Firstname;
					data["Lastname"] = account.Lastname;
					data["datetime"] = account.Created.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
					data["Verified"] = account.Verified ? "Yes" : "No";
					return data;

				case "ForgetPassword":
					return Status(account != null ? "104" : "204");

				case "RegisterDevice":
					if (account == null)
						return Status("204");
					account.Device.Clear();
					foreach (string field in new[] { "AppID", "DeviceToken", "MACAddress", "IPAddress", "Country", "Language" })
						account.Device[field] = q[field] ?? string.Empty;
					return Status("105");

				case "IsUserVerified":
					if (account == null)
						return Status("204");
					if (account.Verified)
						return Status("108");
					var unverified = Status("220");
					unverified["TimeExceed"] = DateTime.UtcNow - account.Created >= VerificationGrace ? "Yes" : "No";
					return unverified;

				case "ResendVerification":
					return Status(account != null && !account.Verified ? "109" : "309");

				case "UpdateProfile":
					if (account == null || account.UserID != q["UserID"] || string.IsNullOrEmpty(q["Firstname"]) || string.IsNullOrEmpty(q["Lastname"]))
						return Status("302");
					account.Firstname = q["Firstname"];
					account.Lastname = q["Lastname"];
					return Status("102");

				case "ChangePassword":
					if (account == null || account.UserID != q["UserID"] || account.Password == string.Empty
						|| account.Password != q["OldPassword"] || string.IsNullOrEmpty(q["NewPassword"]))
						return Status("303");
					account.Password = q["NewPassword"];
					return Status("103");
			}
			return Status("400");
		}
	}
}
