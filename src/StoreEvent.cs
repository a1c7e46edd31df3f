using UnityEngine;
using Prime31;
using IxlaVel.Gaming.Engine;

/// <summary>
/// The store's buttons: starts the Google Play purchases and the restore. InApp_Events, on the
/// same object, handles the answers.
/// </summary>
public class StoreEvent : MonoBehaviour
{
	public const string REMOVE_AD_ID = "com.garvizo.colorcontagious.removead";
	public const string TEN_MOVES_ID = "com.garvizo.colorcontagious.10moves";
	public const string TWENTY_FIVE_MOVES_ID = "com.garvizo.colorcontagious.25moves";

	/// <summary>
	/// Every product, for the restore.
	/// </summary>
	public static readonly string[] PRODUCT_IDS = { REMOVE_AD_ID, TEN_MOVES_ID, TWENTY_FIVE_MOVES_ID };

	/// <summary>
	/// Buys the removal of ads; when they are already removed it only says so.
	/// </summary>
	public void removeAds()
	{
		if (PlayerPrefs.GetInt("removead", 0) == 1)
		{
			EtceteraAndroid.hideProgressDialog();
			EtceteraAndroid.showAlert("Purchase", "Ads Already Removed", "OK");
			return;
		}
		Purchase(REMOVE_AD_ID);
	}

	/// <summary>
	/// Buys a pack of 10 moves.
	/// </summary>
	public void buy10Moves()
	{
		Purchase(TEN_MOVES_ID);
	}

	/// <summary>
	/// Buys a pack of 25 moves.
	/// </summary>
	public void buy25Moves()
	{
		Purchase(TWENTY_FIVE_MOVES_ID);
	}

	/// <summary>
	/// Asks Google Play for what the player owns; InApp_Events applies it.
	/// </summary>
	public void restore_purchase()
	{
		if (Connected())
		{
			GetComponent<InApp_Events>().readytopurchase = false;
			GoogleIAB.queryInventory(PRODUCT_IDS);
		}
	}

	void Purchase(string productId)
	{
		if (Connected())
		{
			// No other purchase starts until the answer to this one has come.
			GetComponent<InApp_Events>().readytopurchase = false;
			GoogleIAB.purchaseProduct(productId);
		}
	}

	bool Connected()
	{
		if (GameEngine.IsInternetConnection())
		{
			return true;
		}
		EtceteraAndroid.hideProgressDialog();
		EtceteraAndroid.showAlert("Purchase", "Internet Connection Not Available", "OK");
		return false;
	}
}
