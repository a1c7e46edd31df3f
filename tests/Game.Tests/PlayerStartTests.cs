using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

/// <summary>
/// From the first scene through the log-in, mode and main-menu screens to the board, through the
/// Player's scene builders.
/// </summary>
public class PlayerStartTests
{
	[Fact]
	public void GuestReachesTheFirstClassicBoard()
	{
		TestHost.Fresh();
		// A 16:9 phone on a network that takes requests and never answers.
		Screen.width = 720;
		Screen.height = 1280;
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port, true);
		Stopwatch clock = Stopwatch.StartNew();
		try
		{
			TestHost.Boot();
		}
		finally
		{
			silent.Stop();
			PlayerProgram.KeepNetworkLocal();
		}
		Assert.True(clock.Elapsed.TotalSeconds < 30, "startup waited " + clock.Elapsed);
		Assert.Equal("StartProfileUI", Application.loadedLevelName);
		Assert.Equal(-4.4f, _PGS.CamYKeyboard);
		Assert.Equal(-1.6f, _PGS.CamYOffsetKeyboard);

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
