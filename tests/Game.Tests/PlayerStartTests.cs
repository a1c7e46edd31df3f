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
		TestHost.Fresh();
		TestHost.Boot();
		Assert.Equal("StartProfileUI", Application.loadedLevelName);

		foreach (string name in new[] { "11_RegisterLetter", "Classic", "playgame" })
		{
			TestHost.Tap(name);
		}

		Assert.Equal("TillingGame", Application.loadedLevelName);
		Assert.Equal(16, Tiller.box.GetLength(0));
		Assert.Equal(16, Tiller.box.GetLength(1));
		Tiller tiller = GameObject.Find("Z_camera").GetComponent<Tiller>();
		Assert.Equal(36, tiller.moves);
		Assert.Equal("01", tiller.levls.text);
	}
}
