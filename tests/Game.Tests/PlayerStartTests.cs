using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 3: from the first scene through the log-in, mode and main-menu screens to the board, through the
/// Player's scene builders.
/// </summary>
public class PlayerStartTests
{
	[Fact]
	public void GuestReachesTheFirstClassicBoard()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			TestHost.Fresh();
			IxlaVel.Gaming.Engine._PGS.CurrentProfile = new Profile();
			SGS.CurrentTiller = new storedetails();
			PlayerProgram.SetUpDevice();
			Scenes.RegisterAll();
			Host.Load("0");
			Host.Run(3f);
			Assert.Equal("StartProfileUI", Application.loadedLevelName);

			foreach (string name in new[] { "11_RegisterLetter", "Classic", "playgame" })
			{
				Host.Tap(Host.Find(name));
				Host.Run(1f);
			}

			Assert.Equal("TillingGame", Application.loadedLevelName);
			Assert.Equal(16, Tiller.box.GetLength(0));
			Assert.Equal(16, Tiller.box.GetLength(1));
			Tiller tiller = GameObject.Find("Z_camera").GetComponent<Tiller>();
			Assert.Equal(36, tiller.moves);
			Assert.Equal("01", tiller.levls.text);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}
}
