using System.IO;
using IxlaVel.Gaming.Engine;
using Prime31;
using UnityEngine;

/// <summary>
/// Starts each test on an empty engine with a PlayerPrefs folder of its own, on the Player's device.
/// </summary>
public static class TestHost
{
	static readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Environment.ProcessId);

	public static void Fresh()
	{
		Host.Reset();
		if (Directory.Exists(folder))
			Directory.Delete(folder, true);
		Directory.CreateDirectory(folder);
		Application.persistentDataPath = folder;
		PlayerProgram.SetUpDevice();
	}

	/// <summary>
	/// A new run of the Player's scenes (on the engine as the test left it): the game's and the
	/// stand-ins' static state as a new process has it, then scene 0 for three seconds.
	/// </summary>
	public static void Boot(bool online = true)
	{
		EtceteraAndroid.Alerts.Clear();
		EtceteraAndroid.ReviewShown = false;
		FacebookAndroid.SetAccount(null, null, null, null);
		ChartboostAndroid.InitCount = 0;
		GoogleIAB.Owned.Clear();
		_PGS.CurrentProfile = new Profile();
		_PGS.IsLoadGame = _PGS.IsProfileChangeCall = _PGS.IsLoginForScreen = _PGS.IsFBLoaded = _PGS.IsProfileOn = false;
		_PGS.IsUIAccess = true;
		CreateProfile.FirstName = CreateProfile.LastName = CreateProfile.EMailID = CreateProfile.Password = CreateProfile.RetypePassword = string.Empty;
		SGS.CurrentTiller = new storedetails();
		SGS.IsInReview = false;
		Tiller.isBuyWindow = false;
		Scenes.RegisterAll();
		if (!online)
			Application.internetReachability = NetworkReachability.NotReachable;
		Host.Load("0");
		Host.Run(3f);
	}

	/// <summary>Taps the active object name, then runs a second (as the Player's tap).</summary>
	public static void Tap(string name)
	{
		GameObject target = Host.Find(name);
		Xunit.Assert.True(target != null, name + " is not on screen");
		Host.Tap(target);
		Host.Run(1f);
	}
}
