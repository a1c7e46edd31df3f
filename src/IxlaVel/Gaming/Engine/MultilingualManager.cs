using System.Collections.Generic;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Messages by code and language, read once from Resources/Config/Multilingual.txt (columns:
	/// code, language, message; tab-separated).
	/// </summary>
	public static class MultilingualManager
	{
		const string DEFAULT_LANGUAGE = "en";

		static Dictionary<string, string> messages;

		/// <summary>
		/// The message for code in language, or the English one when language has none. A code
		/// without any row gives an empty message.
		/// </summary>
		/// <param name="code">message code, e.g. "204"</param>
		/// <param name="language">two-letter language code</param>
		public static RegionalText GetRegionalText(string code, string language)
		{
			if (messages == null)
			{
				messages = new Dictionary<string, string>();
				foreach (List<string> row in IO.File.GetDataFromResources("Config/Multilingual", '\t'))
				{
					if (row.Count >= 3)
					{
						messages[Key(row[0], row[1])] = row[2];
					}
				}
			}
			string message;
			if (!messages.TryGetValue(Key(code, language), out message) && !messages.TryGetValue(Key(code, DEFAULT_LANGUAGE), out message))
			{
				message = string.Empty;
			}
			return new RegionalText(message);
		}

		static string Key(string code, string language)
		{
			return code.Trim() + "\t" + (language ?? string.Empty).Trim().ToLowerInvariant();
		}
	}

	/// <summary>
	/// A message in the player's language.
	/// </summary>
	public class RegionalText
	{
		public string Message;

		public RegionalText(string message)
		{
			Message = message;
		}
	}
}
