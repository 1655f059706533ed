/*
 * Wraps Unity IAP for one long-lived store object. init registers every ID in products as a
 * consumable, and Unity IAP then calls OnInitialized to hand over the controller. BuyConsumable
 * starts a purchase by index, and ProcessPurchase parses the receipt and passes its signature and
 * signed data to GameSparksNetwork. An unavailable product or a failed purchase shows
 * PopUpManager's popup instead. BuyConsumable can only buy after OnInitialized has run.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using LitJson;

/// <summary>
/// The store: seven consumable products bought through Unity IAP; a completed purchase's receipt
/// goes to the backend for validation.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
	private static IAPManager m_instance = null;

	/// <summary>
	/// Returns the instance Awake set, else one found in the scene, else a fresh component on a new
	/// object.
	/// </summary>
	public static IAPManager instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = FindObjectOfType<IAPManager>();
				if (m_instance == null)
				{
					GameObject go = new GameObject("IAPManager");
					m_instance = go.AddComponent<IAPManager>();
				}
			}
			return m_instance;
		}
	}

	// 0-2 gems, 3-6 packages, numbered as BtnManager and PopUpManager do
	private string[] products = { "gem_1", "gem_2", "gem_3", "package_cha_1", "package_cha_2", "package_weapon_1", "package_weapon_2" };

	private IStoreController storeController;
	private IExtensionProvider extensionProvider;

	void Awake()
	{
		m_instance = this;
		// Keeps the store controller across scene loads, since OnInitialized sets it only once.
		DontDestroyOnLoad(gameObject);
	}

	public bool IsInitialized()
	{
		return storeController != null;
	}

	public void init()
	{
		if (IsInitialized())
			return;

		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (string id in products)
			builder.AddProduct(id, ProductType.Consumable);
		UnityPurchasing.Initialize(this, builder);
	}

	public void BuyConsumable(int index)
	{
		Product product = null;
		// A call before initialization, or an index outside 0 to 6 (index 7, say), leaves product
		// null and shows the popup instead of buying.
		if (IsInitialized() && index >= 0 && index < products.Length)
			product = storeController.products.WithID(products[index]);

		if (product == null || !product.availableToPurchase)
		{
			PopUpManager.instance.On();
			return;
		}
		storeController.InitiatePurchase(product);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		storeController = controller;
		extensionProvider = extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("IAP init failed: " + error);
	}

	/// <summary>
	/// The store's receipt carries the signed purchase data; the backend checks the signature.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		Product product = args.purchasedProduct;
		JsonData receipt = JsonMapper.ToObject(product.receipt);
		// The receipt's Payload field is itself a JSON string, so it is parsed a second time to
		// reach signature and json.
		JsonData payload = JsonMapper.ToObject(receipt["Payload"].ToString());

		GameSparksNetwork.instance.eventPurchasePKG(payload["signature"].ToString(), payload["json"].ToString(), "android", product.receipt,
			product.definition.id, product.metadata.isoCurrencyCode, (double)product.metadata.localizedPrice);
		// Complete lets Unity IAP finish the consumable transaction once eventPurchasePKG has
		// returned.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		Debug.Log("Purchase failed: " + (product != null ? product.definition.id : "") + " " + reason);
		PopUpManager.instance.On();
	}
}
