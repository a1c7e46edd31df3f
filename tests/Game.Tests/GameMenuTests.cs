/*
 * Each test drives the game through taps, Escape presses, GUI clicks and frame runs, then checks
 * the alert text, counters, PlayerPrefs values, labels and camera positions that result. The steps
 * lean on static state that lasts between them, such as Application.internetReachability,
 * Screen.height, PlayerPrefs and the prefixed entries counted by Game.Count. Every test that goes
 * offline later sets reachability back, and some steps compare against counts read earlier in the
 * same test.
 */
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// Around the board: the store and billing, ads, the menu's buttons and the Back key, music, sound,
/// the cameras and the Save button, through the Player's scene builders and the scenes' own classes
/// (MainMenu_cs, StoreEvent, InApp_Events, InApp_purchase, initAds, ChangeScene, BackButton, AudioA...).
/// </summary>
public class GameMenuTests
{
	[Fact]
	public void StorePurchasesFailUnpaidAndOnlyAGrantFromBillingChangesTheCounts()
	{
		MainMenu_cs menu = Game.Menu();
		Game.Tap("store");
		Game.Tap("tenmoves");
		// With nothing granted, the alert names the product id and the menu's moves label still
		// reads 0.
		Assert.Equal("Purchase failed: Payment not made for " + StoreEvent.TEN_MOVES_ID, EtceteraAndroid.OpenAlert.Message);
		Assert.False(EtceteraAndroid.ProgressShown);
		Assert.Equal("0", menu.purchasedMove.text);
		Assert.True(EtceteraAndroidManager.Press("OK"));

		// Counts and labels change only at these grants: the moves go from 0 to 10 and the ad
		// label becomes Purchased.
		GoogleIAB.TestGrant(StoreEvent.TEN_MOVES_ID);
		GoogleIAB.TestGrant(StoreEvent.REMOVE_AD_ID);
		Assert.Equal("10", menu.purchasedMove.text);
		Assert.Equal("Purchased", menu.removeAdPurchase.text);
		Game.Tap("RemoveAds");
		Assert.Equal("Ads Already Removed", EtceteraAndroid.OpenAlert.Message);
		// The consumed moves pack is not given again; the removal of ads is owned.
		Game.Tap("RestorePurchase");
		Assert.Equal("Purchases Restored", EtceteraAndroid.OpenAlert.Message);
		Assert.Equal(10, PlayerPrefs.GetInt("purchasedmoves"));

		// Offline no purchase starts, in the store or on the in-app screen (InApp_purchase).
		Application.internetReachability = NetworkReachability.NotReachable;
		Game.Tap("twentyfivemoves");
		Assert.Equal("Internet Connection Not Available", EtceteraAndroid.OpenAlert.Message);
		// The store and the in-app screen raise the same text, so the alerts are cleared first;
		// otherwise the next check would pass on the store's old alert.
		EtceteraAndroid.Alerts.Clear();
		Host.GuiClick = "Remove Ads";
		Host.RunFrame();
		Assert.Equal("Internet Connection Not Available", EtceteraAndroid.OpenAlert.Message);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Host.GuiClick = "Remove Ads";
		Host.RunFrame();
		// Back online, the screen reaches the owned-removal check because the grant above already
		// removed the ads.
		Assert.Equal("Ads Already Removed", EtceteraAndroid.OpenAlert.Message);
		// The store's restore after that answer restores; it buys nothing.
		int billing = Game.Count("[billing] ");
		Game.Tap("RestorePurchase");
		Assert.Equal("Purchases Restored", EtceteraAndroid.OpenAlert.Message);
		Assert.Equal(billing, Game.Count("[billing] "));
		// Online, the screen's query for a product goes on to buy it, which answers unpaid.
		Host.GuiClick = "2500 Coins";
		Host.RunFrame();
		// The 2500 Coins button answers with the ten-moves id, and the stored moves stay at 10
		// after the failed payment.
		Assert.Equal("Purchase failed: Payment not made for " + StoreEvent.TEN_MOVES_ID, EtceteraAndroid.OpenAlert.Message);
		Assert.Equal(10, PlayerPrefs.GetInt("purchasedmoves"));

		Game.Tap("close");
		Game.Tap("playgame");
		Tiller t = Game.Tiller;
		Assert.Equal("10", t.purchasedmoves.text);
		Game.Tap("store");
		Game.Tap("twentyfivemoves");
		Assert.Equal("Purchase failed: Payment not made for " + StoreEvent.TWENTY_FIVE_MOVES_ID, EtceteraAndroid.OpenAlert.Message);
		Assert.Equal("10", t.purchasedmoves.text);
		GoogleIAB.TestGrant(StoreEvent.TWENTY_FIVE_MOVES_ID);
		// The 10 stored moves plus the granted 25 give 35, and the board's ad label also reads
		// Purchased.
		Assert.Equal("35", t.purchasedmoves.text);
		Assert.Equal("Purchased", t.removeAdPurchase.text);
	}

	[Fact]
	public void AdsStartOnceWhenOnlineWithoutRemovedAdsAndShowAtPlayHowToPlayHighScoreAndStore()
	{
		Game.Menu();
		Host.Run(30f);
		Assert.Equal(1, ChartboostAndroid.InitCount);
		// The count is read after start-up, so only the four taps below add to it: three windows
		// and playgame, which gives ads + 4.
		int ads = Game.Count("[ad] ");
		foreach (string button in new[] { "howtoplay", "highscore", "store" })
		{
			Game.Tap(button);
			Game.Tap("close");
		}
		Game.Tap("playgame");
		Assert.Equal(ads + 4, Game.Count("[ad] "));

		PlayerPrefs.SetInt("removead", 1);
		PlayerPrefs.Save();
		// With removead saved as 1 before the rebuild, no ad start follows, even after 20 seconds.
		Game.Menu("Classic", keepData: true);
		Host.Run(20f);
		Assert.Equal(0, ChartboostAndroid.InitCount);

		// Started offline: the ads start when the connection comes.
		Game.Menu("Classic", online: false);
		Game.Tap("playgame");
		Assert.Equal(0, ChartboostAndroid.InitCount);
		Assert.Equal(0, Game.Count("[ad] "));
		// Reachability comes only after playgame, so the start counted below follows the
		// connection arriving, not the launch.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Host.Run(10f);
		Assert.Equal(1, ChartboostAndroid.InitCount);
	}

	[Fact]
	public void EscapeStepsBackFromTheGameToTheModeScreenWhichAsksBeforeQuitting()
	{
		Game.Board();
		// Each Escape steps one scene back: board to mainmenu, then to ModeSelection, where the
		// third Escape opens the quit prompt instead.
		Game.Escape();
		Assert.Equal("mainmenu", Application.loadedLevelName);
		Game.Escape();
		Assert.Equal("ModeSelection", Application.loadedLevelName);
		Game.Escape();
		Assert.Equal("You realy want to quit?", EtceteraAndroid.OpenAlert.Message);
		Assert.True(EtceteraAndroidManager.Press("No.."));
		// A frame runs after No, so any quit request would already be made before the check.
		Host.RunFrame();
		Assert.False(Host.QuitRequested);
		Game.Escape();
		Assert.True(EtceteraAndroidManager.Press("Yes.."));
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void MenuButtonsOpenTheirWindowsAndHandTheirMessagesToTheDevice()
	{
		Game.Menu();
		Game.Tap("Back_butt");
		Assert.Equal("ModeSelection", Application.loadedLevelName);
		Game.Tap("Pattern");
		// The component is fetched after Pattern, so the checks below read the pattern menu's
		// windows.
		MainMenu_cs menu = Host.Find("MainMenu").GetComponent<MainMenu_cs>();

		Game.Tap("howtoplay");
		Assert.True(menu.howtoplayPattern.activeInHierarchy);
		Assert.False(menu.HowtoPlayClassic.activeInHierarchy);
		Game.Tap("close");
		Assert.False(menu.popup.activeInHierarchy);

		Game.Tap("moregames");
		Assert.Contains("[url] https://play.google.com/store/apps/dev?id=DEVELOPER_ID_PLACEHOLDER&hl=en", Host.Shown);
		// Offline, the same button gives an alert instead of the link; reachability is set back so
		// that share and the leaderboard run online.
		Application.internetReachability = NetworkReachability.NotReachable;
		Game.Tap("moregames");
		Assert.Equal("No Internet Available", EtceteraAndroid.OpenAlert.Message);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		Game.Tap("share");
		Assert.Equal(1, Game.Count("[share] "));
		Game.Tap("highscore");
		Assert.True(menu.hiscore.activeInHierarchy);
		Game.Tap("Leaderbroad");
		Assert.Contains("[leaderboard] LEADERBOARD_ID_PLACEHOLDER: not signed in", Host.Shown);
		Game.Tap("close");
		Assert.False(menu.hiscore.activeInHierarchy);

		Game.Tap("mainmenu");
		// The mainmenu button toggles: the first tap relabels it Hide Menu and hides Back, and the
		// second tap restores both.
		Assert.Equal("Hide Menu", menu.mainmeni.text);
		Assert.False(menu.Back_Button.activeInHierarchy);
		Game.Tap("mainmenu");
		Assert.Equal("Main Menu", menu.mainmeni.text);
		Assert.True(menu.Back_Button.activeInHierarchy);
	}

	[Fact]
	public void MusicStopsOnlyInTheGameSoundMutesAndCamerasKeepTheirDistanceByAspect()
	{
		Game.Menu();
		AudioSource music = GameObject.Find("00_ScriptObject_SS").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal(-12f, Camera.main.transform.position.z);
		Game.Tap("playgame");
		// The music stops when the board opens, and the Escape to the menu further down starts it
		// again.
		Assert.False(music.isPlaying);
		Tiller t = Game.Tiller;
		Assert.Equal(-7.5f, t.camera2.transform.position.z);
		Assert.Equal(-7.3f, t.camera3.transform.position.z);
		Assert.Equal(-27.31f, t.cams.transform.position.z, 3);

		Game.Tap("sound");
		// The sound button toggles the listener volume between 0 and 1 and puts the off texture on
		// the icon.
		Assert.Equal(0f, AudioListener.volume);
		Assert.Same(t.sounoff, t.soundicon.GetComponent<Renderer>().material.mainTexture);
		Game.Tap("sound");
		Assert.Equal(1f, AudioListener.volume);

		// The key is deleted first, so only the Save click itself can write CCDetail.
		PlayerPrefs.DeleteKey("CCDetail");
		Host.GuiClick = "Save";
		Host.RunFrame();
		Assert.True(PlayerPrefs.HasKey("CCDetail"));

		// A 0.6 screen: the menu camera stays, the game's cameras come nearer.
		Screen.height = 1066;
		Game.Escape();
		Assert.True(music.isPlaying);
		Assert.Equal(-10f, Camera.main.transform.position.z);
		Game.Tap("playgame");
		Game.Tap("resume");
		// With the taller screen, the board cameras go from -7.5 to -7 and from -27.31 to -26.5,
		// and the menu camera goes from -12 to -10.
		Assert.Equal(-7f, Game.Tiller.camera2.transform.position.z);
		Assert.Equal(-26.5f, Game.Tiller.cams.transform.position.z, 3);
	}
}
