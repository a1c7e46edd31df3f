// Stand-in for Prime31's Etcetera plugin on Android: native alerts, progress dialog, e-mail form and review prompt.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	/// <summary>An alert on screen: what the host sees and may press.</summary>
	public class Alert
	{
		public string Title, Message;
		public string[] Buttons;
	}

	public static class EtceteraAndroid
	{
		/// <summary>Alerts on screen, the newest (on top) last; a press closes the top one.</summary>
		public static List<Alert> Alerts = new List<Alert>();
		public static bool ProgressShown;
		public static bool ReviewShown;

		/// <summary>The alert on top, null when none is open.</summary>
		public static Alert OpenAlert
		{
			get { return Alerts.Count > 0 ? Alerts[Alerts.Count - 1] : null; }
		}

		public static void showAlert(string title, string message, string positiveButton)
		{
			open(title, message, positiveButton);
		}

		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			open(title, message, positiveButton, negativeButton);
		}

		static void open(string title, string message, params string[] buttons)
		{
			Alerts.Add(new Alert { Title = title, Message = message, Buttons = buttons });
			Host.Show("alert", title + " | " + message + " | [" + string.Join("] [", buttons) + "]");
		}

		public static void showProgressDialog(string title, string message)
		{
			ProgressShown = true;
			Host.Show("progress", title + " | " + message);
		}

		public static void hideProgressDialog()
		{
			if (!ProgressShown)
				return;
			ProgressShown = false;
			Host.Show("progress", "hidden");
		}

		public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
		{
			Host.Show("email", "to: " + toAddress + " | subject: " + subject + " | " + text);
		}

		public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
		{
			ReviewShown = true;
			Host.Show("review", title + " | " + message + " | [rate] [later] [never]");
		}

		// The plugin's launch counter is not modelled; the device shows nothing.
		public static void resetAskForReview()
		{
		}
	}

	public static class EtceteraAndroidManager
	{
		public static event Action<string> alertButtonClickedEvent;
		public static event Action askForReviewRemindMeLaterEvent;
		public static event Action askForReviewDontAskAgainEvent;
		public static event Action askForReviewWillOpenMarketEvent;

		/// <summary>Host: presses a button of the alert on top. False (and nothing raised) when it shows no such button.</summary>
		public static bool Press(string label)
		{
			Alert alert = EtceteraAndroid.OpenAlert;
			if (alert == null || Array.IndexOf(alert.Buttons, label) < 0)
				return false;
			EtceteraAndroid.Alerts.Remove(alert);
			if (alertButtonClickedEvent != null)
				alertButtonClickedEvent(label);
			return true;
		}

		/// <summary>Host: answers the review prompt with "rate", "later" or "never". False when no prompt is open.</summary>
		public static bool AnswerReview(string answer)
		{
			Action handler;
			switch (answer)
			{
				case "rate": handler = askForReviewWillOpenMarketEvent; break;
				case "later": handler = askForReviewRemindMeLaterEvent; break;
				case "never": handler = askForReviewDontAskAgainEvent; break;
				default: throw new ArgumentException("answer is rate, later or never", "answer");
			}
			if (!EtceteraAndroid.ReviewShown)
				return false;
			EtceteraAndroid.ReviewShown = false;
			if (handler != null)
				handler();
			return true;
		}
	}
}
