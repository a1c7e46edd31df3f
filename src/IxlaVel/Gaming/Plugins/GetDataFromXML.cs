using System;
using System.Globalization;
using System.Xml;
using IxlaVel.Gaming.Engine;

namespace IxlaVel.Gaming.Plugins
{
	/// <summary>
	/// Reads values out of XML answers and converts country names.
	/// </summary>
	public static class GetDataFromXML
	{
		/// <summary>
		/// The text of the first node matching xpath, or empty when none matches.
		/// </summary>
		public static string RetriveFromXML(XmlDocument document, string xpath)
		{
			XmlNode node = document.SelectSingleNode(xpath);
			return node == null ? string.Empty : node.InnerText;
		}

		/// <summary>
		/// Converts a country given as from into its to form, e.g. "IN" as ISO3166_2 to "India"
		/// as ISO3166_1. Empty or unknown input gives empty.
		/// </summary>
		public static string GetCountryInfo(string value, CountryISO from, CountryISO to)
		{
			if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
			{
				return string.Empty;
			}
			RegionInfo region = FindRegion(value.Trim(), from);
			if (region == null)
			{
				return string.Empty;
			}
			return to == CountryISO.ISO3166_2 ? region.TwoLetterISORegionName : region.EnglishName;
		}

		static RegionInfo FindRegion(string value, CountryISO from)
		{
			try
			{
				if (from == CountryISO.ISO3166_2)
				{
					return value.Length == 2 ? new RegionInfo(value) : null;
				}
				foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
				{
					RegionInfo region = new RegionInfo(culture.Name);
					if (string.Equals(region.EnglishName, value, StringComparison.OrdinalIgnoreCase))
					{
						return region;
					}
				}
			}
			catch (ArgumentException)
			{
			}
			return null;
		}
	}
}
