/*
 * Drives the log-in, sign-up and profile screens by tapping objects by name and typing through the
 * on-screen keyboard, then checks the alerts the game raised and the accounts held by Server. Each
 * test begins with StartAtLogIn, which empties the data folder, points the web-service URL at
 * Server, clears its accounts and boots to StartProfileUI; AddAccount then seeds an account before
 * any log-in. Type and Answer both check the screen first: Type fails unless the field's label is
 * printed, and Answer fails unless the top alert carries the English text of the expected code, so
 * a step out of order stops the test at that step.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using IxlaVel.Gaming.Engine;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// Sign-up, log-in and profile screens against the game-server stand-in, through the Player's
/// scene builders (StartProfileUI with ProfileSettings and CreateProfile, mainmenu with ProfileMainMenu).
/// </summary>
public class ProfileTests
{
	// ---------------------------------------------------------------- log-in screen

	[Fact]
	public void SignUpChecksTheFormThenCreatesTheAccountAndEntersTheGame()
	{
		// Submitting the sign-up form with every field still empty must raise the 205 alert before
		// anything is typed.
		StartAtLogIn();
		Tap("02_Note");
		Tap("09_Submit");
		Answer("205");

		Type("BGFName", "Ann");
		Type("BGLName", "Lee");
		// A top-level domain of four letters.
		Type("BGEMail", "ann@mail.info");
		Type("BGPassword", "secret1");
		// The retype differs from the password, so the 217 alert follows and no account is stored
		// on the server.
		Type("BGRetypePassword", "secret2");
		Tap("09_Submit");
		Answer("217");
		Assert.False(Server.Accounts.ContainsKey("ann@mail.info"));

		// Once the retype matches, the same submit creates the account and moves on to
		// ModeSelection.
		Type("BGRetypePassword", "secret1");
		Tap("09_Submit");
		Assert.Contains(Text("101"), Messages());
		// The sign-up shows its own alert, not the log-in's welcome as well.
		Assert.DoesNotContain(Text("100"), Messages());
		// Accounts are keyed by e-mail, and the stored device entry must carry the MAC address the
		// game reports, so sign-up sends the device data along with the form.
		Account account = Server.Accounts["ann@mail.info"];
		Assert.Equal("EMail", account.RegType);
		Assert.Equal(_PGS.MACAddress, account.Device["MACAddress"]);
		Assert.Equal("Login", _PGS.CurrentProfile.Status);
		Assert.Equal("ModeSelection", Application.loadedLevelName);
	}

	[Fact]
	public void LogInChecksEMailAndPasswordAndTheNextStartSkipsTheForm()
	{
		StartAtLogIn();
		// A verified account with password secret1 (see AddAccount); each failed log-in is
		// answered before the next attempt, because Answer checks only the alert on top.
		AddAccount("dan@example.com", true);
		LogIn("nobody@example.com", "secret1");
		Answer("204");
		LogIn("dan@example.com", "wrong12");
		Answer("201");
		LogIn("dan@example.com", "secret1");
		Assert.Contains(Text("100"), Messages());
		Assert.Equal("ModeSelection", Application.loadedLevelName);

		// The next start: the saved profile is logged in, so the log-in screen enters the game at once.
		Host.Reset();
		// Host.Reset alone, without TestHost.Fresh, leaves the data folder in place, so the
		// profile saved as Login is what this boot finds.
		TestHost.Boot();
		Assert.Equal("ModeSelection", Application.loadedLevelName);
		Assert.Equal("Dan", _PGS.CurrentProfile.FirstName);
		Assert.Equal("Login", _PGS.CurrentProfile.Status);
	}

	[Fact]
	public void ForgottenPasswordIsSentForAKnownEMailOnly()
	{
		StartAtLogIn();
		AddAccount("dan@example.com", true);
		// The reminder takes its e-mail from the log-in form's own field; the unknown address gets
		// 204 and the known one 104.
		Type("BGEMailLI", "nobody@example.com");
		Tap("05_ForgetPassword");
		Answer("204");
		Type("BGEMailLI", "dan@example.com");
		Tap("05_ForgetPassword");
		Answer("104");
	}

	[Fact]
	public void RegisterLaterAndTheCloseButtonsEnterTheGameAsGuest()
	{
		// Three ways off the log-in screen: Register Later, the close button, and opening the
		// sign-up form then closing it. Each run starts over from StartAtLogIn and must land in
		// ModeSelection with a logged-out profile.
		foreach (string[] taps in new[] { new[] { "11_RegisterLetter" }, new[] { "10_CloseButton" }, new[] { "02_Note", "15_CloseButton" } })
		{
			StartAtLogIn();
			foreach (string name in taps)
				Tap(name);
			Assert.Equal("ModeSelection", Application.loadedLevelName);
			Assert.Equal("Logout", _PGS.CurrentProfile.Status);
		}
	}

	[Fact]
	public void FacebookLogInCreatesAFacebookAccountAndFailsWithoutOne()
	{
		StartAtLogIn();
		// Boot clears the Facebook account, so this first Facebook log-in ends in the 306 alert.
		Tap("10_FacebookLogin");
		Answer("306");

		// SetAccount makes the next Facebook log-in return this e-mail, name and photo URL, and
		// the server then stores the account with RegType Facebook.
		FacebookAndroid.SetAccount("cat@example.com", "Cat", "Moss", Server.PhotoUrl);
		Tap("10_FacebookLogin");
		Assert.Contains(Text("106"), Messages());
		Assert.Equal("Facebook", Server.Accounts["cat@example.com"].RegType);
		Assert.Equal("Facebook", _PGS.CurrentProfile.RegType);
		Assert.Equal("ModeSelection", Application.loadedLevelName);
	}

	[Fact]
	public void UnverifiedAccountPastItsGraceIsBlockedAndOKResendsTheVerification()
	{
		StartAtLogIn();
		AddAccount("dan@example.com", false);
		// Zero grace makes the unverified account count as past its grace at once.
		Server.VerificationGrace = TimeSpan.Zero;
		LogIn("dan@example.com", "secret1");
		// Two alerts come in order: 220 for the refused log-in, then 109 once OK is pressed on it;
		// the player stays on the log-in screen.
		Answer("220", "OK");
		Answer("109", "OK");
		Assert.Equal("StartProfileUI", Application.loadedLevelName);
		Assert.NotNull(Host.Find("06_Log In"));
	}

	// ---------------------------------------------------------------- profile screen (main menu)

	[Fact]
	public void ProfileScreenUpdatesNamesAndPasswordThenChangeProfileLogsOut()
	{
		StartAtLogIn();
		AddAccount("dan@example.com", true);
		LogIn("dan@example.com", "secret1");
		// OpenProfile taps Classic and then profile, so it needs the mode screen to be showing.
		ProfileMainMenu profile = OpenProfile();
		Assert.Equal("Dan Fox", profile.TMProfileName.text);
		Assert.Equal("dan@example.com", profile.TMProfileEmailId.text);

		Tap("04_EditProfile");
		// Deleting the last of 15 letters while the cursor shows.
		foreach (TextMesh name in new[] { profile.TMFirstName, profile.TMLastName })
		{
			// Tapping a name field opens the keyboard; the loop waits up to 300 frames, about
			// three seconds with the 10 ms sleeps, for the field to echo all 15 letters with the
			// cursor appended before the last letter is deleted.
			Tap(name.gameObject.name);
			TouchScreenKeyboard.Current.text = "Abcdefghijklmno";
			for (int i = 0; i < 300 && name.text != "Abcdefghijklmno" + _PGS.Cursor; i++)
			{
				Host.RunFrame();
				Thread.Sleep(10);
			}
			TouchScreenKeyboard.Current.text = "Abcdefghijklmn";
			Host.RunFrame();
			// TrimEnd drops the cursor character whether or not it shows in this frame, so the
			// check holds either way.
			Assert.Equal("Abcdefghijklmn", name.text.TrimEnd(_PGS.Cursor));
			TouchScreenKeyboard.Current.done = true;
			Host.RunFrame();
		}
		// Any exception the game logs lands in Host.Shown with the [exception] prefix, so none may
		// have come from the edits above.
		lock (Host.Shown)
			Assert.DoesNotContain(Host.Shown, line => line.StartsWith("[exception]"));
		// An empty first name on confirm gets the 205 alert, as the empty sign-up form does;
		// Cancel discards the edit before the next one.
		Type("BGFName", "");
		Tap("10_Confirm");
		Answer("205");
		Tap("11_Cancel");
		Tap("04_EditProfile");
		// A valid edit reaches the server: both the shown name and the stored account change.
		Type("BGFName", "Daniel");
		Type("BGLName", "Foxx");
		Tap("10_Confirm");
		Assert.Equal("Daniel Foxx", profile.TMProfileName.text);
		Assert.Equal("Daniel", Server.Accounts["dan@example.com"].Firstname);
		Assert.Equal("Foxx", Server.Accounts["dan@example.com"].Lastname);

		// Passwords that differ (217) keep the edit group open; matching ones change it (103).
		Tap("04_EditProfile");
		// The old password matches the current secret1, so only the retype differs here.
		Type("BGOPassword", "secret1");
		Type("BGNPassword", "newpass1");
		Type("BGRTNPassword", "newpass2");
		Tap("10_Confirm");
		Answer("217");
		Assert.True(profile.GroupEditProfileInfo.activeSelf);
		Assert.Equal("secret1", Server.Accounts["dan@example.com"].Password);
		Type("BGRTNPassword", "newpass1");
		Tap("10_Confirm");
		Assert.True(profile.GroupProfileInfo.activeSelf);
		Assert.Equal("newpass1", Server.Accounts["dan@example.com"].Password);

		// Passwords typed and then cancelled are not sent by a later confirm.
		Tap("04_EditProfile");
		Type("BGOPassword", "newpass1");
		Type("BGNPassword", "newpass2");
		Type("BGRTNPassword", "newpass2");
		Tap("11_Cancel");
		// The edit group is reopened with nothing typed, so this confirm can only send what the
		// form kept from before Cancel.
		Tap("04_EditProfile");
		Tap("10_Confirm");
		Assert.Equal("newpass1", Server.Accounts["dan@example.com"].Password);

		// Change Profile first shows the 107 text in the dialog; Proceed then logs the profile out
		// and returns to the log-in form.
		Tap("05_ChangeProfile");
		Assert.Equal(Text("107"), profile.TMDialogBoxText.text);
		Tap("05_Proceed");
		Assert.Equal("StartProfileUI", Application.loadedLevelName);
		Assert.Equal("Logout", _PGS.CurrentProfile.Status);
		Assert.NotNull(Host.Find("06_Log In"));
	}

	[Fact]
	public void GuestProfileShowsGuestClosesAndOpensTheLogInOrSignUpPanel()
	{
		StartAtLogIn();
		// Register Later makes a guest, whose profile hides the edit button.
		Tap("11_RegisterLetter");
		ProfileMainMenu profile = OpenProfile();
		Assert.Equal("Guest", profile.TMProfileName.text);
		Assert.False(profile.ButtonEditProfile.activeSelf);
		Tap("08_CloseButton");
		Assert.False(profile.Profile.activeSelf);

		// From the guest profile, Log In leads to the log-in form and Sign Up to the sign-up form,
		// told apart by finding 06_Log In or 09_Submit.
		Tap("profile");
		Tap("07_Log In");
		Assert.NotNull(Host.Find("06_Log In"));
		Tap("11_RegisterLetter");
		OpenProfile();
		Tap("06_Sign Up");
		Assert.Equal("StartProfileUI", Application.loadedLevelName);
		Assert.NotNull(Host.Find("09_Submit"));
	}

	[Fact]
	public void FacebookPhotoIsDownloadedOnceThenReadFromTheCache()
	{
		StartAtLogIn();
		FacebookAndroid.SetAccount("cat@example.com", "Cat", "Moss", Server.PhotoUrl);
		Tap("10_FacebookLogin");
		Tap("Classic");
		// The photo arrives across frames after Classic is tapped; the loop gives it up to 300
		// frames with 10 ms sleeps before the file is checked.
		for (int i = 0; i < 300 && !_PGS.CurrentProfile.IsPhotoDownloaded; i++)
		{
			Host.RunFrame();
			Thread.Sleep(10);
		}
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "ProfilePhoto.jpg")));
		// The same width check after the reload shows the cached file gave the same picture as the
		// download.
		Assert.Equal(1, Picture().width);

		// The main menu again, with a url that no longer answers: the picture comes from the file.
		_PGS.CurrentProfile.PhotoUrl = Server.BaseUrl + "/gone.png";
		Host.Load("mainmenu");
		Host.Run(1f);
		Assert.Equal(1, Picture().width);
	}

	// ---------------------------------------------------------------- helpers

	/// <summary>A fresh start of the Player's scenes against the server stand-in, up to the log-in screen.</summary>
	static void StartAtLogIn()
	{
		TestHost.Fresh();
		IxlaVel.Gaming.Engine.GoKart._WebServiceManagerBase.ServiceURL = Server.Start();
		// Accounts and the verification grace live on Server and are not reset by TestHost.Fresh,
		// so a zero grace or seeded account from one test would otherwise reach the next.
		lock (Server.Accounts)
			Server.Accounts.Clear();
		Server.VerificationGrace = TimeSpan.FromDays(3);
		TestHost.Boot();
		Assert.Equal("StartProfileUI", Application.loadedLevelName);
	}

	/// <summary>
	/// Every seeded account has UserID 7, names Dan Fox and password secret1; only the e-mail and
	/// verified flag vary, and the log-in and profile tests rely on these values.
	/// </summary>
	static void AddAccount(string email, bool verified)
	{
		lock (Server.Accounts)
			Server.Accounts[email] = new Account { UserID = "7", EmailID = email, Firstname = "Dan", Lastname = "Fox", Password = "secret1", RegType = "EMail", Verified = verified };
	}

	static void LogIn(string email, string password)
	{
		// Fills the log-in form's fields, the ones ending in LI, which are separate from the
		// sign-up form's BGEMail.
		Type("BGEMailLI", email);
		Type("BGPasswordLI", password);
		Tap("06_Log In");
	}

	static ProfileMainMenu OpenProfile()
	{
		Tap("Classic");
		Tap("profile");
		return Host.Find("ProfileMainMenu").GetComponent<ProfileMainMenu>();
	}

	static void Tap(string name)
	{
		TestHost.Tap(name);
	}

	/// <summary>Taps a field by the name that show prints for it and types text on the keyboard it opens, then Done.</summary>
	static void Type(string field, string text)
	{
		// Fails at once if the field is not on screen; the text is set, one frame lets the game
		// read it, then done closes the keyboard in the next frame.
		Assert.Contains(Show.Texts(), line => line.StartsWith(field + ": "));
		Tap(field);
		TouchScreenKeyboard.Current.text = text;
		Host.RunFrame();
		TouchScreenKeyboard.Current.done = true;
		Host.RunFrame();
	}

	/// <summary>The alert on top shows message code; press its button.</summary>
	static void Answer(string code, string button = "OK!")
	{
		// Only the top alert is checked, while earlier ones stay in the list Messages reads; Press
		// must find a button with this label, and half a second lets the game act on it.
		Assert.Equal(Text(code), EtceteraAndroid.OpenAlert.Message);
		Assert.True(EtceteraAndroidManager.Press(button));
		Host.Run(0.5f);
	}

	static string Text(string code)
	{
		// Codes are looked up in English, so an assertion follows whatever text a code maps to; a
		// code with no text fails here instead of matching an empty alert.
		string text = MultilingualManager.GetRegionalText(code, "en").Message;
		Assert.False(string.IsNullOrEmpty(text), "no English text for " + code);
		return text;
	}

	static string[] Messages()
	{
		// Every alert raised since Boot cleared the list, not only the one open now.
		return EtceteraAndroid.Alerts.Select(a => a.Message).ToArray();
	}

	static Texture Picture()
	{
		return Host.Find("ProfileMainMenu").GetComponent<ProfileMainMenu>().ProfilePictureMat.mainTexture;
	}
}
