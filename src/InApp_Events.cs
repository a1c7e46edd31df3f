using System.Collections.Generic;
using UnityEngine;
using Prime31;

/// <summary>
/// Handles Google Play's answers for StoreEvent: grants what was bought, closes the progress
/// dialog, tells of failures and refreshes the store labels of the menu or the game in the scene.
/// </summary>
public class InApp_Events : MonoBehaviour
{
	/// <summary>
	/// The app's licence key from Google Play.
	/// </summary>
	public string PublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	/// <summary>
	/// True once billing is supported and while no purchase waits for its answer.
	/// </summary>
	public bool readytopurchase;

	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += billingSupported;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += purchaseFailed;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailed;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceeded;
	}

	/// <summary>
	/// The events are static, so the handlers are removed or they would keep calling this
	/// instance after its scene is gone.
	/// </summary>
	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupported;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailed;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailed;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceeded;
	}

	void Start()
	{
		GoogleIAB.init(PublicKey);
	}

	void billingSupported()
	{
		readytopurchase = true;
	}

	void purchaseSucceeded(GooglePurchase purchase)
	{
		Apply(purchase);
		Finish();
	}

	void purchaseFailed(string error)
	{
		Finish();
		EtceteraAndroid.showAlert("Purchase", "Purchase failed: " + error, "OK");
	}

	/// <summary>
	/// A query that InApp_purchase started for a product goes on to buy it; else it is a restore,
	/// and everything the inventory holds is applied again.
	/// </summary>
	void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		InApp_purchase screen = FindObjectOfType(typeof(InApp_purchase)) as InApp_purchase;
		if (screen != null && !screen.restore_it && !string.IsNullOrEmpty(screen.product_ID))
		{
			string product = screen.product_ID;
			screen.product_ID = null;
			GoogleIAB.purchaseProduct(product);
			return;
		}
		if (screen != null)
		{
			screen.restore_it = false;
		}
		bool restored = false;
		foreach (GooglePurchase purchase in purchases)
		{
			restored |= Apply(purchase);
		}
		Finish();
		EtceteraAndroid.showAlert("Purchase", restored ? "Purchases Restored" : "No Purchase To Restore", "OK");
	}

	/// <summary>
	/// Ends what the in-app screen asked for, so a later inventory result is not taken for it.
	/// </summary>
	void queryInventoryFailed(string error)
	{
		InApp_purchase screen = FindObjectOfType(typeof(InApp_purchase)) as InApp_purchase;
		if (screen != null)
		{
			screen.product_ID = null;
			screen.restore_it = false;
		}
		Finish();
		EtceteraAndroid.showAlert("Purchase", "Restore failed: " + error, "OK");
	}

	void consumePurchaseSucceeded(GooglePurchase purchase)
	{
		Debug.Log("Consumed " + purchase.productId);
	}

	/// <summary>
	/// Grants a bought product. A moves pack is consumed, so it can be bought again.
	/// </summary>
	/// <returns>false for a product this game does not sell</returns>
	bool Apply(GooglePurchase purchase)
	{
		switch (purchase.productId)
		{
			case StoreEvent.REMOVE_AD_ID:
				PlayerPrefs.SetInt("removead", 1);
				return true;
			case StoreEvent.TEN_MOVES_ID:
				AddMoves(10);
				GoogleIAB.consumeProduct(purchase.productId);
				return true;
			case StoreEvent.TWENTY_FIVE_MOVES_ID:
				AddMoves(25);
				GoogleIAB.consumeProduct(purchase.productId);
				return true;
		}
		return false;
	}

	void AddMoves(int moves)
	{
		PlayerPrefs.SetInt("purchasedmoves", PlayerPrefs.GetInt("purchasedmoves", 0) + moves);
	}

	/// <summary>
	/// Closes the progress dialog, allows purchases again and shows the new counts.
	/// </summary>
	void Finish()
	{
		readytopurchase = true;
		EtceteraAndroid.hideProgressDialog();
		MainMenu_cs menu = FindObjectOfType(typeof(MainMenu_cs)) as MainMenu_cs;
		if (menu != null)
		{
			menu.UpdatePurchasedMoveValue();
		}
		Tiller tiller = FindObjectOfType(typeof(Tiller)) as Tiller;
		if (tiller != null)
		{
			tiller.UpdatePurchasedMoveValue();
		}
	}
}
