using UnityEngine;
using UnityEngine.Purchasing;
using System;

/// <summary>
/// Listener for Unity IAP that sells the MC card products and unlocks them in PlayerPrefs. The
/// store references are static, so they stay set across scene loads for every instance.
/// </summary>
public class MyIAPManager : MonoBehaviour, IStoreListener
{
	public static string kProductIDSubscription = "subscription";//minus(-)
	public static string kProductIDNonConsumable = "nonconsumable";

	// Apple App Store-specific product identifier for the subscription product.
	private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";

	// Google Play Store-specific product identifier subscription product.
	private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original"; 

	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.


	//Monster Cards
	public static string CardProduct01 = "MC01"; //underscore
	/// <summary>
	/// The part after "MC" is what the UI object's name must hold: BuyConsumable buys "MC" + name,
	/// so a widget named "010" buys CardProduct010 and one named "10" finds no product.
	/// </summary>
	public static string CardProduct02 = "MC02";
	public static string CardProduct03 = "MC03";
	public static string CardProduct04 = "MC04";
	public static string CardProduct05 = "MC05";
	public static string CardProduct06 = "MC06";
	public static string CardProduct07 = "MC07";
	public static string CardProduct08 = "MC08";
	public static string CardProduct09 = "MC09";
	public static string CardProduct010 = "MC010";
	public static string CardProduct011 = "MC011";
	public static string CardProduct012 = "MC012";
	public static string CardProduct013 = "MC013";
	public static string CardProduct014 = "MC014";
	public static string CardProduct015 = "MC015";
	public static string CardProduct016 = "MC016";
	public static string CardProduct017 = "MC017";
	public static string CardProduct018 = "MC018";
	public static string CardProduct019 = "MC019";
	public static string CardProduct020 = "MC020";
	public static string CardProduct021 = "MC021";
	public static string CardProduct022 = "MC022";
	public static string CardProduct023 = "MC023";
	public static string CardProduct024 = "MC024";
	public static string CardProduct025 = "MC025";
	public static string CardProduct026 = "MC026";
	public static string CardProduct027 = "MC027";
	public static string CardProduct028 = "MC028";
	public static string CardProduct029 = "MC029";
	public static string CardProduct030 = "MC030";
	public static string CardProduct031 = "MC031";
	public static string CardProduct032 = "MC032";
	public static string CardProduct033 = "MC033";
	public static string CardProduct034 = "MC034";
	public static string CardProduct035 = "MC035";
	public static string CardProduct036 = "MC036";
	public static string CardProduct037 = "MC037";
	public static string CardProduct038 = "MC038";
	public static string CardProduct039 = "MC039";
	public static string CardProduct040 = "MC040";


	/// <summary>
	/// Guards against starting a second purchase while one is pending. Every path that ends a
	/// purchase sets it back to false.
	/// </summary>
	private string current_choice;
	private bool is_purchasing;

	/// <summary>
	/// Both tweens are found by object name in Start, so the scene must contain "Black_CoverIAP"
	/// and "Widget_Lock" with a TweenAlpha each.
	/// </summary>
	private TweenAlpha BlackCover_IAP;
	private TweenAlpha Widget_Lock;


	void Start()
	{
		// If we haven't set up the Unity Purchasing reference
		InitializePurchasing();
		is_purchasing = false;

		BlackCover_IAP = GameObject.Find("Black_CoverIAP").GetComponent<TweenAlpha>();
		Widget_Lock = GameObject.Find("Widget_Lock").GetComponent<TweenAlpha>();
	
	}
		
	/// <summary>
	/// Does nothing once both store references are set. BuyProductID also calls this when the
	/// controller is still null.
	/// </summary>
	public void InitializePurchasing() 
	{
		// If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			// ... we are done here.
			return;
		}

		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// Add a product to sell / restore by way of its identifier, associating the general identifier
		// with its store-specific identifiers.

		//MonsterChaos
		builder.AddProduct (CardProduct01, ProductType.Consumable);
		// Each product is added under its general id only, so that id is also the id on every
		// store. All 40 cards are consumables.
		builder.AddProduct (CardProduct02, ProductType.Consumable);
		builder.AddProduct (CardProduct03, ProductType.Consumable);
		builder.AddProduct (CardProduct04, ProductType.Consumable);
		builder.AddProduct (CardProduct05, ProductType.Consumable);
		builder.AddProduct (CardProduct06, ProductType.Consumable);
		builder.AddProduct (CardProduct07, ProductType.Consumable);
		builder.AddProduct (CardProduct08, ProductType.Consumable);
		builder.AddProduct (CardProduct09, ProductType.Consumable);
		builder.AddProduct (CardProduct010, ProductType.Consumable);
		builder.AddProduct (CardProduct011, ProductType.Consumable);
		builder.AddProduct (CardProduct012, ProductType.Consumable);
		builder.AddProduct (CardProduct013, ProductType.Consumable);
		builder.AddProduct (CardProduct014, ProductType.Consumable);
		builder.AddProduct (CardProduct015, ProductType.Consumable);
		builder.AddProduct (CardProduct016, ProductType.Consumable);
		builder.AddProduct (CardProduct017, ProductType.Consumable);
		builder.AddProduct (CardProduct018, ProductType.Consumable);
		builder.AddProduct (CardProduct019, ProductType.Consumable);
		builder.AddProduct (CardProduct020, ProductType.Consumable);
		builder.AddProduct (CardProduct021, ProductType.Consumable);
		builder.AddProduct (CardProduct022, ProductType.Consumable);
		builder.AddProduct (CardProduct023, ProductType.Consumable);
		builder.AddProduct (CardProduct024, ProductType.Consumable);
		builder.AddProduct (CardProduct025, ProductType.Consumable);
		builder.AddProduct (CardProduct026, ProductType.Consumable);
		builder.AddProduct (CardProduct027, ProductType.Consumable);
		builder.AddProduct (CardProduct028, ProductType.Consumable);
		builder.AddProduct (CardProduct029, ProductType.Consumable);
		builder.AddProduct (CardProduct030, ProductType.Consumable);
		builder.AddProduct (CardProduct031, ProductType.Consumable);
		builder.AddProduct (CardProduct032, ProductType.Consumable);
		builder.AddProduct (CardProduct033, ProductType.Consumable);
		builder.AddProduct (CardProduct034, ProductType.Consumable);
		builder.AddProduct (CardProduct035, ProductType.Consumable);
		builder.AddProduct (CardProduct036, ProductType.Consumable);
		builder.AddProduct (CardProduct037, ProductType.Consumable);
		builder.AddProduct (CardProduct038, ProductType.Consumable);
		builder.AddProduct (CardProduct039, ProductType.Consumable);
		builder.AddProduct (CardProduct040, ProductType.Consumable);




		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
		// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// Both references are assigned together, only in OnInitialized.
	/// </summary>
	private bool IsInitialized()
	{
		// Only say we are initialized if everything is set up..
		return (m_StoreController != null && m_StoreExtensionProvider != null);
	}

	public void selected_card()
	{
		// The name of the UI object that raised the event becomes the product suffix used by
		// BuyConsumable and BuyNonConsumable.
		current_choice = UIEventTrigger.current.name;
	}

	/// <summary>
	/// The product type comes from its registration, not from which Buy method is called.
	/// BuyNonConsumable sends the same id.
	/// </summary>
	public void BuyConsumable()
	{
		if(is_purchasing == false)
		{
			is_purchasing = true;
			// Buy the consumable product using its general identifier. Expect a response either
			// through ProcessPurchase or OnPurchaseFailed asynchronously.
			BuyProductID("MC"+ current_choice);
		}
	}

	public void BuyNonConsumable()
	{
		if(is_purchasing == false)
		{
			is_purchasing = true;
			// Buy the non-consumable product using its general identifier. Expect a response either
			// through ProcessPurchase or OnPurchaseFailed asynchronously.
			BuyProductID("MC"+ current_choice);
		}
	}

	/// <summary>
	/// This path neither checks nor sets is_purchasing. kProductIDSubscription is not added in
	/// InitializePurchasing, so the lookup in BuyProductID finds no product for it.
	/// </summary>
	public void BuySubscription() 
	{
		// Buy the subscription product using its the general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(kProductIDSubscription);
	}


	/// <summary>
	/// The cover is raised before the lookup, so every failure branch lowers it and clears
	/// is_purchasing. On success both stay set until ProcessPurchase or OnPurchaseFailed.
	/// </summary>
	void BuyProductID(string productId)
	{
		if (IsInitialized())
		{
			BlackCover_IAP.PlayForward();
			
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = m_StoreController.products.WithID(productId);

			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
				// asynchronously.
				m_StoreController.InitiatePurchase(product);
			}
			// Otherwise ...
			else
			{
				// ... report the product look-up failure situation  
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");

				BlackCover_IAP.PlayReverse();

				is_purchasing = false;

			}
		}
		// Otherwise ...
		else
		{

			// Initialization is asynchronous, so this attempt still fails. The user has to tap
			// again once OnInitialized has run.
			if (m_StoreController == null)
			{
				InitializePurchasing();
			}
			string[] btnStrings = new string[1];
			btnStrings[0] = "OK";
			// ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
			// retrying initialization.
			Debug.Log("BuyProductID FAIL. Not initialized.");
			Prime31.EtceteraAndroid.showToast("Error,PLEASE CHECK YOUR INTERNET CONNECTION!", true);
			BlackCover_IAP.PlayReverse();
			// Alpha is forced to 0 so the cover disappears at once instead of waiting for the
			// reverse tween.
			BlackCover_IAP.GetComponent<UITexture>().alpha = 0.0f;
			is_purchasing = false;
		}


	}
		


	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void RestorePurchases()
	{
		string[] btnStrings = new string[1];
		btnStrings[0] = "OK";

		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
			BlackCover_IAP.PlayReverse();
			// is_purchasing is left unchanged on this path.
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			Prime31.EtceteraAndroid.showToast("Error,PLEASE CHECK YOUR INTERNET CONNECTION!", true);
			return;

		}



		Debug.Log("RestorePurchases started ...");

		// Fetch the Apple store-specific subsystem.
		var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

		// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
		// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
		apple.RestoreTransactions((result) => {
			// The first phase of restoring purchases has completed. Purchases are about to be restored.
			Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			// The flag only reports the first phase. Restored items arrive through
			// ProcessPurchase, which writes the same PlayerPrefs flags as a new purchase.
			if(result == true)
			{
				Prime31.EtceteraAndroid.showToast("Success,Restore successfully!", true);
			}else
			{
				Prime31.EtceteraAndroid.showToast("Error,PLEASE CHECK YOUR INTERNET CONNECTION!", true);
			}

		});
	}
		


	//  
	// --- IStoreListener
	//

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) 
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log("OnInitialized: PASS");
		// Setting both references makes IsInitialized true, which enables BuyProductID and
		// RestorePurchases.
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}


	public void OnInitializeFailed(InitializationFailureReason error) 
	{
		// Purchasing set-up has not succeeded. Check inspector for further fail info; call initialized.FailReason
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
		// IsInitialized stays false after a failure, so the next purchase attempt calls
		// InitializePurchasing again.
		BlackCover_IAP.PlayReverse();
		is_purchasing = false;

	}

	// This is the store's asynchronous confirmation that purchasing succeeded. 
	// Business logic should be located here. Referenced by both Androids and Apples built-in IAP systems.
	// The return value of this method indicates whether the transaction should be finished (i.e. added to
	// an internal store of finished transactions). When PurchaseProcessingResult.Pending is returned, 
	// ProcessPurchase will be called again with the same transaction in the future until 
	// PurchaseProcessingResult.Complete has been returned. 
	// ref: http://docs.unity3d.com/ScriptReference/Purchasing.PurchaseProcessingResult.html
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// The consumable purchase was successful(非消耗性)


		/////////////////////////////MONSTER CARDS///////////////////
		if (String.Equals(args.purchasedProduct.definition.id, CardProduct01, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("New Purchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// Keys follow the card suffix: MC07 sets "V1_Collection07" and MC012 sets
			// "V1_Collection012". Collect_Cards in S03_ScanManager writes the same keys, so buying
			// and scanning unlock the same slot.
			PlayerPrefs.SetInt("V1_Collection01", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct02, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection02", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct03, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection03", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct04, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection04", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct05, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection05", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct06, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection06", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct07, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection07", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct08, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection08", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct09, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection09", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct010, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection010", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct011, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection011", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct012, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection012", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct013, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection013", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct014, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection014", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct015, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection015", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct016, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection016", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct017, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection017", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct018, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection018", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct019, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection019", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct020, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection020", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct021, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection021", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct022, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection022", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct023, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection023", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct024, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection024", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct025, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection025", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct026, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection026", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct027, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection027", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct028, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection028", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct029, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection029", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct030, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection030", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct031, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection031", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct032, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection032", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct033, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection033", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct034, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection034", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct035, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection035", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct036, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection036", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct037, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection037", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct038, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection038", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct039, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection039", 1);
		}else if (String.Equals(args.purchasedProduct.definition.id, CardProduct040, StringComparison.Ordinal))
		{
			PlayerPrefs.SetInt("V1_Collection040", 1);
		}

		//////////////////////////
		else
		{
			// Unrecognized ids are logged but still returned as Complete below, so they are not
			// delivered again.
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}

		// This runs for every delivered product, recognized or not.
		is_purchasing = false;
		BlackCover_IAP.PlayReverse();
		Widget_Lock.PlayReverse();

		// Needs an S05_TabManager on this same GameObject. It is called after the PlayerPrefs
		// write, so it sees the new flag.
		GetComponent<S05_TabManager>().Update_Status();

		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;
	}


	/// <summary>
	/// PlayerPrefs are untouched here, and only the cover is reversed; Widget_Lock keeps its state.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) 
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
		is_purchasing = false;
		BlackCover_IAP.PlayReverse();


	}
}
