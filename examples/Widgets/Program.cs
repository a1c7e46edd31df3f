/*
 * Runs a console walk-through of engine widgets and helpers. It registers two scenes that
 * WidgetScenes builds, loads the wheel scene and prints the wheel's value, text, bar offset and
 * slider mode after each touch and after SetValue, then loads the menu scene and prints the front
 * option and title after each tap. It then prints UndoRedo, KeyboardControls and ControlSensevity
 * values around their calls, and asks WidgetScenes.AskCountry for a country while a GeocodeServer
 * runs.
 */
using System;
using UnityEngine;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Map;

/// <summary>
/// The engine library's widgets and helpers, each shown in a few lines: the music wheel, the
/// rotating menu, UndoRedo, KeyboardControls, ControlSensevity and RegionData.
/// </summary>
static class Program
{
	static void Main()
	{
		Host.RegisterScene(0, "Wheel", () => WidgetScenes.BuildWheel());
		Host.RegisterScene(1, "Menu", () => WidgetScenes.BuildMenu());

		Console.WriteLine("== Music wheel (VolumeWheel: bound 90 degrees, 30 parts) ==");
		Host.Load("Wheel");
		// The wheel is found right after loading, before the first frame runs.
		MusicWheelRotation wheel = Host.Find("VolumeWheel").GetComponent<MusicWheelRotation>();
		Host.RunFrame();
		ShowWheel(wheel, "start");
		foreach (float angle in new float[] { 135, 54, 300 })
		{
			WidgetScenes.TouchWheel(wheel, angle);
			ShowWheel(wheel, "touch at " + angle + " degrees");
		}
		// A frame runs between SetValue and the print, so the print shows the wheel after that
		// frame.
		wheel.SetValue(75);
		Host.RunFrame();
		ShowWheel(wheel, "SetValue(75)");

		Console.WriteLine("== Rotating menu (Free Ride in front, Career right, Options left) ==");
		Host.Load("Menu");
		SuperRidesMenu menu = Host.Find("RidesMenu").GetComponent<SuperRidesMenu>();
		Host.Run(0.5f);
		ShowMenu(menu, "start");
		// Career and Options are each tapped twice, with half a second of game time after each
		// tap.
		foreach (string option in new string[] { "Career", "Career", "Options", "Options" })
		{
			Host.Tap(Host.Find("RidesMenu/" + option));
			Host.Run(0.5f);
			ShowMenu(menu, "tap " + option);
		}

		Console.WriteLine("== UndoRedo ==");
		UndoRedo history = new UndoRedo();
		history.AddToUndo("paint red");
		history.AddToUndo("paint blue");
		Console.WriteLine("  added: paint red, paint blue");
		// Three Undo calls follow two adds; the operands run left to right, and ?? prints "null"
		// where a call returns null, which concatenation alone would show as nothing.
		Console.WriteLine("  Undo -> " + history.Undo() + "; Undo -> " + history.Undo() + "; Undo -> " + (history.Undo() ?? "null"));
		Console.WriteLine("  Redo -> " + history.Redo() + "; Redo -> " + history.Redo() + "; Redo -> " + (history.Redo() ?? "null"));

		Console.WriteLine("== KeyboardControls ==");
		KeyboardControls keys = new KeyboardControls();
		keys.PrimaryJump = KeyCode.LeftControl;
		keys.SecondaryFire1 = KeyCode.Mouse0;
		Console.WriteLine("  rebound: jump " + keys.PrimaryJump + ", secondary fire " + keys.SecondaryFire1);
		keys.SetDefault();
		Console.WriteLine("  SetDefault: jump " + keys.PrimaryJump + ", secondary fire " + keys.SecondaryFire1 + ", up " + keys.PrimaryAxisUP + "/" + keys.SecondaryAxisUP);

		Console.WriteLine("== ControlSensevity ==");
		ControlSensevity sensitivity = new ControlSensevity();
		sensitivity.TiltSensevity = 2.5f;
		sensitivity.KeyboardSensevity = 0.5f;
		Console.WriteLine("  set: tilt " + sensitivity.TiltSensevity + ", keyboard " + sensitivity.KeyboardSensevity);
		sensitivity.SetDefault();
		Console.WriteLine("  SetDefault: tilt " + sensitivity.TiltSensevity + ", keyboard " + sensitivity.KeyboardSensevity);

		Console.WriteLine("== RegionData.GetCountry (location 48.8566, 2.3522; geocoding served on 127.0.0.1) ==");
		// The server is disposed when the block ends, after the country has printed.
		using (GeocodeServer server = new GeocodeServer())
		{
			CountryInfo country = WidgetScenes.AskCountry(48.8566f, 2.3522f);
			Console.WriteLine("  country code: " + country.CountryCode + ", name: " + country.CountryName);
		}
	}

	static void ShowWheel(MusicWheelRotation wheel, string what)
	{
		// Newlines in the wheel text become spaces so each state prints on one line.
		Console.WriteLine("  " + what + ": Value " + wheel.Value + ", text \"" + Host.Find("VolumeWheel/Text").GetComponent<TextMesh>().text.Replace("\n", " ")
			+ "\", bar offset " + Host.Find("VolumeWheel/RingOffset").GetComponent<Renderer>().material.mainTextureOffset.x
			+ ", slider " + Host.Find("VolumeWheel/SliderRing").GetComponent<TextZero>().RotationMode);
	}

	static void ShowMenu(SuperRidesMenu menu, string what)
	{
		ChildRotation front = WidgetScenes.FrontItem(menu);
		Console.WriteLine("  " + what + ": menu turned to " + Mathf.RoundToInt(menu.transform.eulerAngles.z) + " degrees, front "
			+ (front == null ? "none" : front.OptionName) + ", title \"" + WidgetScenes.Title() + "\"");
	}
}
