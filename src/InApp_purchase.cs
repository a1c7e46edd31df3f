/*
 * Draws an immediate-mode GUI whose buttons send product IDs from product_IDs into purchaseitem,
 * or start a restore, through the Prime31 GoogleIAB plugin. Start clears restore_it and
 * initializes the plugin. Each purchase or restore then queries inventory for the whole
 * product_IDs list. product_ID and restore_it are left set to show which request was made, and the
 * log string is drawn as a label.
 */
using UnityEngine;
using Prime31;

public class InApp_purchase : MonoBehaviour
{
	public string log;
	public string[] product_IDs;
	public int Remove_ads_IDno;
	public string product_ID;
	public bool restore_it;

	void Start ()
	{
		restore_it = false;

		GoogleIAB.init ("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
	}
	
	void OnGUI ()
	{
		if (GUI.Button (new Rect (100, 50, 100, 50), "Remove Ads")) {
			// The four buttons index product_IDs 0 to 3, so the array needs at least four entries
			// or OnGUI throws.
			purchaseitem(product_IDs[0]);
		}
		if (GUI.Button (new Rect (100, 120, 100, 50), "2500 Coins")) {
			purchaseitem(product_IDs[1]);
		}
		if (GUI.Button (new Rect (100, 190, 100, 50), "5000 Coins")) {
			purchaseitem(product_IDs[2]);
		}
		if (GUI.Button (new Rect (100, 260, 100, 50), "14000 Coins")) {
			purchaseitem(product_IDs[3]);

		}
		if (GUI.Button (new Rect (100, 330, 100, 50), "Restore")) {
			Restorepurchase();
		}
		GUI.Label (new Rect (300, 150, 200, 300), log);
	}

	//Restore purchase------------------------------------------------------------
	public void Restorepurchase()
	{
		// The flag is set before the query is sent.
		restore_it = true;
		GoogleIAB.queryInventory( product_IDs);
	}

	//Buy item --------------------------------------------------------------------
	public void purchaseitem(string product_item)
	{
		// Only carrier data or LAN reachability counts as online, and NotReachable shows the alert
		// instead.
		if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
			
			product_ID = product_item;
			// Remove_ads_IDno must be a valid index. Any other item always queries, while the
			// remove-ads item queries only while "removead" is 0, which is also the default when
			// the key is missing.
			if(product_item != product_IDs[Remove_ads_IDno])
			{
				GoogleIAB.queryInventory( product_IDs);
			}
			else if(PlayerPrefs.GetInt("removead",0) == 0)
			{
				GoogleIAB.queryInventory( product_IDs);
			}
			else
			{
				// Clears product_ID so that no item is left pending after the alert.
				product_ID = null;
				EtceteraAndroid.showAlert("Purchase","Ads Already Removed","OK");
			}
			
		} else {
			
			product_ID = null;
			EtceteraAndroid.showAlert("Purchase","Internet Connection Not Available","OK");
			
		}
	}

}
