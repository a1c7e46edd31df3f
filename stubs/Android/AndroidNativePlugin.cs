// Stand-in for the game maker's Java plugin com.ixlavel.nativeproject.AndroidNativePlugin: device details of this machine.
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace com.ixlavel.nativeproject
{
	public class AndroidNativePlugin
	{
		static readonly AndroidNativePlugin plugin = new AndroidNativePlugin();

		public static AndroidNativePlugin instance()
		{
			return plugin;
		}

		static NetworkInterface Nic()
		{
			return NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up
				&& n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length == 6);
		}

		/// <summary>"aa:bb:cc:dd:ee:ff" of the first non-loopback interface that is up; Android's "02:00:00:00:00:00" when none.</summary>
		public string getMacAddress()
		{
			NetworkInterface nic = Nic();
			if (nic == null)
				return "02:00:00:00:00:00";
			return string.Join(":", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("x2")));
		}

		/// <summary>The IPv4 address of that interface, empty when none.</summary>
		public string getIpAddress()
		{
			NetworkInterface nic = Nic();
			if (nic == null)
				return string.Empty;
			var address = nic.GetIPProperties().UnicastAddresses.FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
			return address == null ? string.Empty : address.Address.ToString();
		}

		/// <summary>Language of this machine's culture, two letters lower case ("en"); empty for the invariant culture.</summary>
		public string getLanguageCode()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			return culture.Name == string.Empty ? string.Empty : culture.TwoLetterISOLanguageName;
		}

		/// <summary>Country of this machine's culture, two letters upper case ("US"); empty when the culture names none.</summary>
		public string getCountryCodeByTelephone()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			if (culture.IsNeutralCulture || culture.Name == string.Empty)
				return string.Empty;
			try
			{
				return new RegionInfo(culture.Name).TwoLetterISORegionName.ToUpperInvariant();
			}
			catch (System.ArgumentException)
			{
				return string.Empty;
			}
		}
	}
}
