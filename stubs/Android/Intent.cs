// Stand-in for Android's android.content.Intent (only what the share sheet needs).
using System.Collections.Generic;

namespace android.content
{
	public class Intent
	{
		public static readonly string ACTION_SEND = "android.intent.action.SEND";
		public static readonly string EXTRA_TEXT = "android.intent.extra.TEXT";
		public static readonly string EXTRA_SUBJECT = "android.intent.extra.SUBJECT";

		public string Action, Type;
		public Dictionary<string, string> Extras = new Dictionary<string, string>();

		public Intent setAction(string action)
		{
			Action = action;
			return this;
		}

		public Intent setType(string type)
		{
			Type = type;
			return this;
		}

		/// <summary>
		/// Takes string values only, unlike Android, whose putExtra has overloads for many value
		/// types.
		/// </summary>
		public Intent putExtra(string name, string value)
		{
			Extras[name] = value;
			return this;
		}
	}
}
