using UnityEngine;
using Prime31;

public class AdsManager : MonoBehaviour
{
	/// <summary>
	/// Check if internet is available.
	/// </summary>
	/// <returns><c>true</c>, if internet connection is available, <c>false</c> otherwise.</returns>
	public static bool CheckInternetConnection()
    {
        // Only LAN or carrier data counts as online; NotReachable returns false.
        return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork
            || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
    }
	/// <summary>
	/// Displays the ads for punchout conditions.
	/// </summary>
	/// <param name="placement">Placement.</param>
    public static void displayFullScreenAds(string placement)
    {
        if (string.IsNullOrEmpty(placement))
        {
            placement = null;
        }

        // Check internet connection
        if (!CheckInternetConnection())
        {
            // Without a connection no interstitial is requested and the call returns silently.
            return;
        }

        Debug.Log("ChartBoost Add Called");
        ChartboostAndroid.showInterstitial(placement);
    }
}
