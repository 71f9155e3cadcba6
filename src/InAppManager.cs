/*
 * Sells coin packs and a subscription through Unity IAP and credits bought coins to
 * GameData.coins. One instance survives scene loads, and Start begins store initialization. The
 * store answers through the IStoreListener callbacks. OnInitialized keeps the controller and
 * extension provider, copies localized prices into Singleton and asks UIHandler to show them.
 * ProcessPurchase credits coins through AddCoins. Buying and restoring only log until
 * initialization has succeeded.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class InAppManager : MonoBehaviour,IStoreListener {
	public static InAppManager Instance;
	/// <summary>
	/// These are static, so they outlive any instance. IsInitialized needs both to be set, and
	/// Start skips initialization once the controller exists.
	/// </summary>
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;
	public static string kProductIDConsumable = "consumable";
	public static string kProductIDNonConsumable = "nonconsumable";
	public static string kProductIDSubscription = "subscription";
	private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
	private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

	//in-app id start
	public static string kProductIDConsumable_50Coins = "com.valbetra.t20cricketcraze.50coins";
	public static string kProductIDConsumable_100Coins = "com.valbetra.t20cricketcraze.100coins";
	public static string kProductIDConsumable_500Coins = "com.valbetra.t20cricketcraze.500coins";
	public static string kProductIDConsumable_1000Coins = "com.valbetra.t20cricketcraze.1000coins";
	//in-app id end

	void Awake() {
		InstantiateController();
	}

	void InstantiateController() {
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if (this != Instance) {
			Destroy(gameObject);
		}
	}

	void Start() {
		if (m_StoreController == null) {
			InitializePurchasing();
		}
	}

	public void InitializePurchasing() {
		if (IsInitialized()) {
			return;
		}

		// Only products added to this builder are fetched from the store and can later be found by
		// id.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		//in-app start
		builder.AddProduct(kProductIDConsumable_50Coins, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumable_100Coins, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumable_500Coins, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumable_1000Coins, ProductType.Consumable);
		//in-app end
		builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs {
		{ kProductNameAppleSubscription, AppleAppStore.Name },
		{ kProductNameGooglePlaySubscription, GooglePlay.Name },
		});
		
		// Initialization is asynchronous: the result arrives later through OnInitialized or
		// OnInitializeFailed on this object.
		UnityPurchasing.Initialize(this,builder);
	}

	private bool IsInitialized() {
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyConsumable() {
		BuyProductID(kProductIDConsumable);
	}


	public void BuyNonConsumable() {
		BuyProductID(kProductIDNonConsumable);
	}


	public void BuySubscription() {
		BuyProductID(kProductIDSubscription);
	}

	void BuyProductID(string productId) {
		if (IsInitialized()) {
			Product product = m_StoreController.products.WithID(productId);

			// WithID gives null for an unknown id, and the store must flag a product as available
			// before a purchase starts. The result then comes back through ProcessPurchase or
			// OnPurchaseFailed.
			if (product != null && product.availableToPurchase) {
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				m_StoreController.InitiatePurchase(product);
			}
			else {
				Debug.Log(string.Format("Purchasing product failed: '{0}'", productId));
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else {
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}

	public void RestorePurchases() {
		if (!IsInitialized()) {
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// Restoring only runs on iPhone and macOS players, through the Apple extension. The
		// callback only reports whether the request succeeded; restored products arrive through
		// ProcessPurchase.
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
		    Application.platform == RuntimePlatform.OSXPlayer) {
			Debug.Log("RestorePurchases started ...");

			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

			apple.RestoreTransactions((result) => {
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		else {
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	public void OnInitialized(IStoreController controller,IExtensionProvider extensions) {
		Debug.Log("OnInitialized: PASS");

		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;

		// The four coin products' prices go into price1 to price4 in the order of their ids. Each
		// product must be configured: a null product throws here before UIHandler is told.
		Singleton.instance.price1 =(m_StoreController.products.WithID(kProductIDConsumable_50Coins).metadata.localizedPriceString).ToString();
		Singleton.instance.price2 =(m_StoreController.products.WithID(kProductIDConsumable_100Coins).metadata.localizedPriceString).ToString();
		Singleton.instance.price3 =(m_StoreController.products.WithID(kProductIDConsumable_500Coins).metadata.localizedPriceString).ToString();
		Singleton.instance.price4 =(m_StoreController.products.WithID(kProductIDConsumable_1000Coins).metadata.localizedPriceString).ToString();

		Debug.Log(Singleton.instance.price1+" - "+Singleton.instance.price2+" - "+Singleton.instance.price3+" - "+Singleton.instance.price4);
		FindObjectOfType<UIHandler>().SetUpInAppPrice();
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	/// <summary>
	/// Ids are compared ordinally, so they must match exactly, including case. Every branch returns
	/// Complete, even for an unrecognized id. Complete tells the store the purchase is finished, so
	/// coins have to be credited before this method returns.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		if (string.Equals(args.purchasedProduct.definition.id,kProductIDConsumable_50Coins, StringComparison.Ordinal)) {
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Debug.Log("Add 50 coins");
			// Each coin pack credits its own fixed amount, passed straight to AddCoins.
			AddCoins(200);
		}
				 
		else if (string.Equals(args.purchasedProduct.definition.id,kProductIDConsumable_100Coins,StringComparison.Ordinal)) {
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'",args.purchasedProduct.definition.id));
			Debug.Log("Add 100 coins");
			AddCoins(1000);
		}

		else if (string.Equals(args.purchasedProduct.definition.id,kProductIDConsumable_500Coins,StringComparison.Ordinal)) {
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'",args.purchasedProduct.definition.id));
			Debug.Log("Add 500 coins");
			AddCoins(5000);
		}

		else if (string.Equals(args.purchasedProduct.definition.id,kProductIDConsumable_1000Coins,StringComparison.Ordinal)) {
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'",args.purchasedProduct.definition.id));
			Debug.Log("Add 1000 coins");
			AddCoins(10000);
		}

		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable,StringComparison.Ordinal)) {
			Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription,StringComparison.Ordinal)) {
			Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
		}
		else {
			Debug.Log(String.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'",args.purchasedProduct.definition.id));
		}

		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product,PurchaseFailureReason failureReason) {
		Debug.Log(String.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}

	public void BuyConsumableProductWithId(string productId) {
		BuyProductID(productId);
	}

	/// <summary>
	/// Adds to the shared coin total, stores it in PlayerPrefs under "coins" and saves at once. It
	/// then updates the coin text of the UIHandler in the current scene, which must exist.
	/// </summary>
	public void AddCoins(int coins) {
		GameData.coins += coins;
		PlayerPrefs.SetInt("coins",GameData.coins);
		PlayerPrefs.Save();
		FindObjectOfType<UIHandler>().txt_coins.text = GameData.coins.ToString();
	}

}
