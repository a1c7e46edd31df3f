using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Map;

/// <summary>
/// The host's part for the library's widgets: it builds in code the objects a scene would hold
/// and turns touches into taps. The example and the tests share it.
/// </summary>
public static class WidgetScenes
{
	/// <summary>Menu slots: front (bottom), right, left, a radius of 2 around the menu.</summary>
	public static readonly Vector3[] MenuSlots = { new Vector3(0, -2, 0), new Vector3(1.732f, 1, 0), new Vector3(-1.732f, 1, 0) };
	/// <summary>The turn that brings the item in each slot to the front.</summary>
	public static readonly int[] MenuSteps = { 0, -120, 120 };
	public static readonly string[] MenuOptions = { "Free Ride", "Career", "Options" };

	// An object of size x size units; seen ones carry a renderer (a quad or a ring's mesh in Unity).
	static GameObject Make(string name, Transform parent, Vector3 localPosition, float size, bool seen = false)
	{
		GameObject made = new GameObject(name);
		if (seen) made.AddComponent<MeshRenderer>();
		made.transform.parent = parent;
		made.transform.localPosition = localPosition;
		made.transform.localScale = new Vector3(size, size, 1);
		return made;
	}

	// The camera the widgets look for: orthographic, 10 units high, looking along +z.
	static void MakeCamera()
	{
		GameObject cam = Make("GUICamera", null, new Vector3(0, 0, -10), 1);
		cam.tag = "GUICamera";
		Camera camera = cam.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 5;
	}

	/// <summary>
	/// A volume wheel: RingOffset (the bar texture), SliderRing (the 4 x 4 touch ring, with
	/// TextZero) and Text, the wheel component added last since its Awake finds them by path.
	/// </summary>
	public static MusicWheelRotation BuildWheel()
	{
		MakeCamera();
		GameObject wheel = Make("VolumeWheel", null, Vector3.zero, 1);
		Make("RingOffset", wheel.transform, Vector3.zero, 4, true);
		Make("SliderRing", wheel.transform, Vector3.zero, 4, true).AddComponent<TextZero>();
		Make("Text", wheel.transform, Vector3.zero, 1).AddComponent<TextMesh>();
		MusicWheelRotation rotation = wheel.AddComponent<MusicWheelRotation>();
		rotation.DisplayText = "VOLUME";
		rotation.IsDisplayValue = true;
		rotation.Value = 20;
		return rotation;
	}

	/// <summary>
	/// Taps the ring 1.5 units from its centre at the given angle, counted as MusicWheel counts
	/// it: 0 at the bottom, 90 right, 180 top, 270 left.
	/// </summary>
	public static float TouchWheel(MusicWheelRotation wheel, float degrees)
	{
		float radians = degrees * Mathf.Deg2Rad;
		Vector3 point = wheel.transform.position + new Vector3(Mathf.Sin(radians), -Mathf.Cos(radians), 0) * 1.5f;
		Host.TouchAt(GameObject.FindWithTag("GUICamera").GetComponent<Camera>().WorldToScreenPoint(point));
		return wheel.Value;
	}

	/// <summary>
	/// A rotating menu of three items with the title line the items write to, and an observer of
	/// each item's Action.
	/// </summary>
	public static SuperRidesMenu BuildMenu()
	{
		MakeCamera();
		GameObject background = Make("UIBackGround", null, new Vector3(0, 4, 0), 1);
		Make("MenuText", Make("TitleLine", background.transform, Vector3.zero, 1).transform, Vector3.zero, 1).AddComponent<TextMesh>();
		MenuObserver observer = Make("MenuObserver", null, Vector3.zero, 1).AddComponent<MenuObserver>();
		GameObject menuObject = Make("RidesMenu", null, Vector3.zero, 1);
		for (int i = 0; i < MenuOptions.Length; i++)
		{
			ChildRotation item = Make(MenuOptions[i], menuObject.transform, MenuSlots[i], 1, true).AddComponent<ChildRotation>();
			item.MenuName = "Main Menu";
			item.OptionName = MenuOptions[i];
			item.Action = "Open" + MenuOptions[i].Replace(" ", string.Empty);
			item.ExecutaionType = MenuExecutation.SelectionTap;
			NotificationCentre.AddObserver(observer, item.Action);
		}
		SuperRidesMenu menu = menuObject.AddComponent<SuperRidesMenu>();
		menu.TouchPositions = MenuSlots;
		menu.TouchPosition = 0;
		menu.DegreeSteps = MenuSteps;
		menu.SelectedScale = 1.2f;
		menu.RegularScale = 0.8f;
		menu.IsReplaceTitle = true;
		return menu;
	}

	/// <summary>The item standing in the menu's front slot.</summary>
	public static ChildRotation FrontItem(SuperRidesMenu menu)
	{
		foreach (ChildRotation item in menu.GetComponentsInChildren<ChildRotation>())
		{
			if (Vector3.Distance(item.transform.position, MenuSlots[0]) < 0.05f) return item;
		}
		return null;
	}

	public static string Title()
	{
		return GameObject.Find("UIBackGround/TitleLine/MenuText").GetComponent<TextMesh>().text;
	}

	/// <summary>
	/// Runs RegionData.GetCountry with the location service reporting the given place, frame by
	/// frame until it ends (at most 10 s), and returns what it found.
	/// </summary>
	public static CountryInfo AskCountry(float latitude, float longitude)
	{
		Input.location.isEnabledByUser = true;
		Input.location.status = LocationServiceStatus.Running;
		Input.location.lastData = new LocationInfo { latitude = latitude, longitude = longitude };
		CountryAsker asker = new GameObject("CountryAsker").AddComponent<CountryAsker>();
		asker.StartCoroutine(asker.Ask());
		for (int i = 0; i < 1000 && !asker.Done; i++)
		{
			Host.RunFrame();
			Thread.Sleep(10);
		}
		UnityEngine.Object.Destroy(asker.gameObject);
		return RegionData.CountryData;
	}
}

/// <summary>Prints each menu action it is told of and keeps the last one.</summary>
public class MenuObserver : MonoBehaviour
{
	public string LastAction;

	void Heard(string action)
	{
		LastAction = action;
		Console.WriteLine("  observer: " + action + " posted");
	}
	public void OpenFreeRide(Notification note) { Heard("OpenFreeRide"); }
	public void OpenCareer(Notification note) { Heard("OpenCareer"); }
	public void OpenOptions(Notification note) { Heard("OpenOptions"); }
}

public class CountryAsker : MonoBehaviour
{
	public bool Done;

	public IEnumerator Ask()
	{
		yield return StartCoroutine(RegionData.GetCountry());
		Done = true;
	}
}

/// <summary>
/// A reverse-geocoding service on 127.0.0.1 (a free port); WWW sends maps.googleapis.com here
/// while it runs. It answers every request with Status and the country Code and Name.
/// </summary>
public sealed class GeocodeServer : IDisposable
{
	public string Status = "OK", Code = "FR", Name = "France";
	readonly HttpListener listener = new HttpListener();

	public GeocodeServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
		WWW.HostOverrides["maps.googleapis.com"] = "http://127.0.0.1:" + port;
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; }
			string xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><GeocodeResponse><status>" + Status + "</status>"
				+ (Status != "OK" ? string.Empty : "<result><type>locality</type><address_component><long_name>Paris</long_name><short_name>Paris</short_name><type>locality</type></address_component>"
				+ "<address_component><long_name>" + Name + "</long_name><short_name>" + Code + "</short_name><type>country</type><type>political</type></address_component></result>")
				+ "</GeocodeResponse>";
			byte[] body = Encoding.UTF8.GetBytes(xml);
			context.Response.ContentType = "application/xml; charset=UTF-8";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	public void Dispose()
	{
		WWW.HostOverrides.Remove("maps.googleapis.com");
		listener.Close();
	}
}
