/*
 * Runs the coin and no-ads store screen. Start sets up in-app billing, subscribes the four billing
 * handlers, asks for the inventory of six products, finds and fits the screen textures, and loads
 * the saved coin total into tcoins. Each left click in Update is hit-tested against the buttons:
 * buy buttons start a purchase, and the other two open more games or load the "menu" scene.
 * Successful purchases and owned items from an inventory query go through the same product
 * mapping. No-ads sets a preference flag, while each coin pack adds to tcoins, saves it under
 * "score" and consumes the product.
 */
using UnityEngine;
using System.Collections.Generic;

public class Store : MonoBehaviour {
	
	GUITexture store_bg;
	GUITexture coins1;
	GUITexture coins2;
	GUITexture coins3;
	GUITexture coins4;
	GUITexture coins5;
	GUITexture coins6;
	GUITexture buy_btn1;
	GUITexture buy_btn2;
	GUITexture buy_btn3;
	GUITexture buy_btn4;
	GUITexture buy_btn5;
	GUITexture buy_btn6;
	GUITexture moregames;
	GUITexture home;

	/// <summary>
	/// Coin balance that the purchase handlers add to; it mirrors the "score" preference and is
	/// written back to it after every credit.
	/// </summary>
	public int tcoins;

	/// <summary>
	/// Buy buttons only react while this is false; every purchase result handler and InitStore set
	/// it back to false.
	/// </summary>
	bool onTimeclick = false;
	
	void Start () {
		InitStore();
		
		store_bg = GUIUtils.FindAndFit ("store_bg");
		coins1 = GUIUtils.FindAndFit ("coins1");
		coins2 = GUIUtils.FindAndFit ("coins2");
		coins3 = GUIUtils.FindAndFit ("coins3");
		coins4 = GUIUtils.FindAndFit ("coins4");
		coins5 = GUIUtils.FindAndFit ("coins5");
		coins6 = GUIUtils.FindAndFit ("coins6");

		buy_btn1 = GUIUtils.FindAndFit ("buy_btn1");
		buy_btn2 = GUIUtils.FindAndFit ("buy_btn2");
		buy_btn3 = GUIUtils.FindAndFit ("buy_btn3");
		buy_btn4 = GUIUtils.FindAndFit ("buy_btn4");
		buy_btn5 = GUIUtils.FindAndFit ("buy_btn5");
		buy_btn6 = GUIUtils.FindAndFit ("buy_btn6");

		moregames = GUIUtils.FindAndFit ("moregames");
		home = GUIUtils.FindAndFit ("home");

		tcoins = PlayerPrefs.GetInt ("score");

	}
	
	void Update () {

		// The hit tests below are separate ifs rather than else-ifs, so a click inside overlapping
		// rectangles fires every matching action.
		if (Input.GetMouseButtonDown (0)) 
		{
			if (buy_btn1.GetScreenRect().Contains (Input.mousePosition) && onTimeclick == false)
			{
				var payload = "payload that gets stored and returned";
				
				GoogleIAB.purchaseProduct("com.daldalor.streetskate3d.noads", payload);
				Debug.Log("buy_btn1");
			} 
			if (buy_btn2.GetScreenRect().Contains (Input.mousePosition) && onTimeclick == false)
			{
				var payload = "payload that gets stored and returned";
				
				GoogleIAB.purchaseProduct("com.daldalor.streetskate3d.50kcoins", payload);
				Debug.Log("buy_btn2");
			} 
			if (buy_btn3.GetScreenRect().Contains (Input.mousePosition) && onTimeclick == false)
			{
				var payload = "payload that gets stored and returned";
				
				GoogleIAB.purchaseProduct("com.daldalor.streetskate3d.100kcoins", payload);
				Debug.Log("buy_btn3");
			} 
			if (buy_btn4.GetScreenRect().Contains (Input.mousePosition) && onTimeclick == false)
			{
				var payload = "payload that gets stored and returned";
				
				GoogleIAB.purchaseProduct("com.daldalor.streetskate3d.150kcoins", payload);
				Debug.Log("buy_btn4");
			} 
			if (buy_btn5.GetScreenRect().Contains (Input.mousePosition) && onTimeclick == false)
			{
				var payload = "payload that gets stored and returned";
				
				GoogleIAB.purchaseProduct("com.daldalor.streetskate3d.200kcoins", payload);
				Debug.Log("buy_btn5");
			} 
			if (buy_btn6.GetScreenRect().Contains (Input.mousePosition) && onTimeclick == false)
			{
				var payload = "payload that gets stored and returned";
				
				GoogleIAB.purchaseProduct("com.daldalor.streetskate3d.300kcoins", payload);
				Debug.Log("buy_btn6");
			} 

			if (moregames.GetScreenRect().Contains (Input.mousePosition))
			{
				gameConfigs.moreGames();
				Debug.Log("moregames");
			}

			if (home.GetScreenRect().Contains (Input.mousePosition))
			{
				Application.LoadLevel("menu");
			}
		}
	}

	void InitStore()
	{
		string key = "GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init( key ); 
		
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;

		onTimeclick = false;

		// The same six product ids are used in Update, in the success handlers and in
		// purchaseFailedEvent, so all of them must change together.
		string[] skus = new string[6]
		{
			"com.daldalor.streetskate3d.noads",
			"com.daldalor.streetskate3d.50kcoins", 
			"com.daldalor.streetskate3d.100kcoins",
			"com.daldalor.streetskate3d.150kcoins", 
			"com.daldalor.streetskate3d.200kcoins", 
			"com.daldalor.streetskate3d.300kcoins"
			};
		GoogleIAB.queryInventory(skus);
	}

	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		onTimeclick = false;
		if (purchase.productId == "com.daldalor.streetskate3d.noads") {
			PlayerPrefs.SetString (gameConfigs.NoAdsDone, "true");
		}
		if (purchase.productId == "com.daldalor.streetskate3d.50kcoins") {
			// Example: with tcoins at 1200, buying the 50k pack gives 51200, which is saved as
			// "score".
			tcoins += 50000;
			PlayerPrefs.SetInt ("score", tcoins);
			GoogleIAB.consumeProduct (purchase.productId);
		}
		if (purchase.productId == "com.daldalor.streetskate3d.100kcoins") {
			tcoins += 100000;
			PlayerPrefs.SetInt ("score", tcoins);
			GoogleIAB.consumeProduct (purchase.productId);
		}
		if (purchase.productId == "com.daldalor.streetskate3d.150kcoins") {
			tcoins += 150000;
			PlayerPrefs.SetInt ("score", tcoins);
			GoogleIAB.consumeProduct (purchase.productId);
		}
		if (purchase.productId == "com.daldalor.streetskate3d.200kcoins") {
			tcoins += 200000;
			PlayerPrefs.SetInt ("score", tcoins);
			GoogleIAB.consumeProduct (purchase.productId);
		}
		if (purchase.productId == "com.daldalor.streetskate3d.300kcoins") {
			tcoins += 300000;
			PlayerPrefs.SetInt ("score", tcoins);
			GoogleIAB.consumeProduct (purchase.productId);
		}
	
	}
	
	void purchaseFailedEvent( string error, int err)
	{
		onTimeclick = false;
		string[] skus = new string[6]
		{
			"com.daldalor.streetskate3d.noads",
			"com.daldalor.streetskate3d.50kcoins", 
			"com.daldalor.streetskate3d.100kcoins",
			"com.daldalor.streetskate3d.150kcoins", 
			"com.daldalor.streetskate3d.200kcoins", 
			"com.daldalor.streetskate3d.300kcoins"
		};
		GoogleIAB.queryInventory(skus);
	}

	/// <summary>
	/// Inventory query failures are ignored, so nothing is credited or restored until a later query
	/// succeeds.
	/// </summary>
	void queryInventoryFailedEvent( string error )
	{
	}
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		foreach( var thePurchase in purchases )
		{
			if (thePurchase.productId == "com.daldalor.streetskate3d.noads") {
				PlayerPrefs.SetString (gameConfigs.NoAdsDone, "true");
			}
			if (thePurchase.productId == "com.daldalor.streetskate3d.50kcoins") {
				tcoins += 50000;
				PlayerPrefs.SetInt ("score", tcoins);
				GoogleIAB.consumeProduct (thePurchase.productId);
			}
			if (thePurchase.productId == "com.daldalor.streetskate3d.100kcoins") {
					tcoins += 100000;
					PlayerPrefs.SetInt ("score", tcoins);
					GoogleIAB.consumeProduct (thePurchase.productId);
			}
			if (thePurchase.productId == "com.daldalor.streetskate3d.150kcoins") {
					tcoins += 150000;
					PlayerPrefs.SetInt ("score", tcoins);
					GoogleIAB.consumeProduct (thePurchase.productId);
			}
			if (thePurchase.productId == "com.daldalor.streetskate3d.200kcoins") {
					tcoins += 200000;
					PlayerPrefs.SetInt ("score", tcoins);
					GoogleIAB.consumeProduct (thePurchase.productId);
			}
			if (thePurchase.productId == "com.daldalor.streetskate3d.300kcoins") {
					tcoins += 300000;
					PlayerPrefs.SetInt ("score", tcoins);
					GoogleIAB.consumeProduct (thePurchase.productId);
			}
		}
	}
}
