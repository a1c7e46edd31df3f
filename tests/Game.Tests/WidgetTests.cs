/*
 * Tests for a touch-driven value wheel, a rotating menu, an undo/redo history, keyboard defaults
 * and two country lookups: one through a local geocoding server and one by ISO code. Tests that
 * build scene objects or reach the server call TestHost.Fresh() first so each starts from a reset
 * host; the plain-object tests skip it.
 */
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Map;
using IxlaVel.Gaming.Plugins;
using UnityEngine;
using Xunit;

public class WidgetTests
{
	[Fact]
	public void WheelValueFollowsTheTouchAngleAndSetValue()
	{
		TestHost.Fresh();
		MusicWheelRotation wheel = WidgetScenes.BuildWheel();
		Host.RunFrame();

		// Bound 90: the 270 degrees from the bottom of the ring span 0-100.
		Assert.Equal(50, WidgetScenes.TouchWheel(wheel, 135));
		Assert.Equal(100, WidgetScenes.TouchWheel(wheel, 300));
		// The ring is expected to turn Forward after the value rose from 50 to 100, and Reverse
		// after SetValue below drops it to 40.
		Assert.Equal(RotaionDirection.Forward, GameObject.Find("VolumeWheel/SliderRing").GetComponent<TextZero>().RotationMode);

		wheel.SetValue(40);
		Assert.Equal(40, wheel.Value);
		// The bar's texture offset: 0.4 of 22.5 (270 of 360 degrees of 30 parts).
		Assert.Equal(9f, GameObject.Find("VolumeWheel/RingOffset").GetComponent<Renderer>().material.mainTextureOffset.x, 3);
		Assert.Equal(RotaionDirection.Reverse, GameObject.Find("VolumeWheel/SliderRing").GetComponent<TextZero>().RotationMode);
	}

	[Fact]
	public void MenuTurnsATappedSideItemToTheFrontAndPostsTheFrontItemsAction()
	{
		TestHost.Fresh();
		SuperRidesMenu menu = WidgetScenes.BuildMenu();
		// Half a second passes before the tap, and again after it, so the menu's turn has time to
		// finish before the front item is read.
		Host.Run(0.5f);

		Host.Tap(GameObject.Find("RidesMenu/Career"));
		Host.Run(0.5f);
		Assert.Equal("Career", WidgetScenes.FrontItem(menu).OptionName);
		Assert.Equal("CAREER", WidgetScenes.Title());
		// The first tap only turns the menu; no action is posted yet.
		Assert.Null(GameObject.Find("MenuObserver").GetComponent<MenuObserver>().LastAction);

		// The same item, now at the front, posts its action on this tap, with no time run in
		// between.
		Host.Tap(GameObject.Find("RidesMenu/Career"));
		Assert.Equal("OpenCareer", GameObject.Find("MenuObserver").GetComponent<MenuObserver>().LastAction);
	}

	[Fact]
	public void UndoGivesTheNewestFirstAndRedoGivesBackWhatWasUndone()
	{
		UndoRedo history = new UndoRedo();
		history.AddToUndo("a");
		history.AddToUndo("b");
		Assert.Equal("b", history.Undo());
		Assert.Equal("a", history.Undo());
		// An empty undo side returns null, and Redo does the same below.
		Assert.Null(history.Undo());
		// Redo returns the most recently undone item first, so "a" comes back before "b".
		Assert.Equal("a", history.Redo());
		Assert.Equal("b", history.Redo());
		Assert.Null(history.Redo());
		// What was redone can be undone again.
		Assert.Equal("b", history.Undo());
	}

	[Fact]
	public void SetDefaultRestoresTheKeysAndUnbindsTheSecondaryFire()
	{
		KeyboardControls keys = new KeyboardControls();
		keys.PrimaryAxisUP = KeyCode.W;
		keys.PrimaryFire3 = KeyCode.Space;
		keys.SecondaryFire1 = KeyCode.Mouse0;
		// The secondary fire is expected back at None, not at the Mouse0 set above.
		keys.SetDefault();
		Assert.Equal(KeyCode.UpArrow, keys.PrimaryAxisUP);
		Assert.Equal(KeyCode.LeftShift, keys.PrimaryFire3);
		Assert.Equal(KeyCode.None, keys.SecondaryFire1);
	}

	[Fact]
	public void GetCountryReadsTheGeocodingAnswerAndEmptiesItWhenNotOK()
	{
		TestHost.Fresh();
		// The using block disposes the server after both lookups.
		using (GeocodeServer server = new GeocodeServer { Code = "JP", Name = "Japan" })
		{
			CountryInfo country = WidgetScenes.AskCountry(35.68f, 139.69f);
			Assert.Equal("JP", country.CountryCode);
			Assert.Equal("Japan", country.CountryName);

			// A status other than OK is expected to give empty strings, not null.
			server.Status = "ZERO_RESULTS";
			country = WidgetScenes.AskCountry(0, 0);
			Assert.Equal(string.Empty, country.CountryCode);
			Assert.Equal(string.Empty, country.CountryName);
		}
	}

	[Fact]
	public void GetCountryInfoTurnsACodeIntoAName()
	{
		Assert.Equal("Japan", GetDataFromXML.GetCountryInfo("JP", CountryISO.ISO3166_2, CountryISO.ISO3166_1));
		// An unknown code also yields an empty string rather than null.
		Assert.Equal(string.Empty, GetDataFromXML.GetCountryInfo("ZZ", CountryISO.ISO3166_2, CountryISO.ISO3166_1));
	}
}
