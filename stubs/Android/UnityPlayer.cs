// Stand-in for Unity's Android activity com.unity3d.player.UnityPlayer: starting a share intent prints what is shared.
using android.content;
using UnityEngine;

namespace com.unity3d.player
{
	public class Activity
	{
		/// <summary>A send intent shows the share sheet: "[share] subject | text".</summary>
		public void startActivity(Intent intent)
		{
			if (intent.Action != Intent.ACTION_SEND)
			{
				Host.Show("activity", "no app handles " + intent.Action);
				return;
			}
			string subject, text;
			intent.Extras.TryGetValue(Intent.EXTRA_SUBJECT, out subject);
			intent.Extras.TryGetValue(Intent.EXTRA_TEXT, out text);
			Host.Show("share", (string.IsNullOrEmpty(subject) ? string.Empty : subject + " | ") + text);
		}
	}

	public class UnityPlayer
	{
		public static Activity currentActivity = new Activity();
	}
}
