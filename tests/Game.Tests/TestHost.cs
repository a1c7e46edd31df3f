using System.IO;
using UnityEngine;

/// <summary>
/// Starts each test on an empty engine with its own PlayerPrefs folder.
/// </summary>
public static class TestHost
{
	public static string Fresh()
	{
		Host.Reset();
		string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Path.GetRandomFileName());
		Directory.CreateDirectory(folder);
		Application.persistentDataPath = folder;
		return folder;
	}
}
