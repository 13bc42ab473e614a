/*
 * Sells in-app products through Unity IAP and grants their rewards to game singletons. On Start,
 * if no store controller exists yet, every product id is registered as consumable and
 * UnityPurchasing is asked to initialize. OnInitialized keeps the controller and extension
 * provider in static fields shared by all instances. Only after that will the Buy methods start a
 * purchase. The store then calls ProcessPurchase with the bought product, which matches its id and
 * passes the reward to whichever manager instance is present. The result is always Complete,
 * whichever branch ran.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Purchaser : MonoBehaviour, IStoreListener
{

    /// <summary>
    /// This class only writes this flag: it is set to 1 and saved under the PlayerPrefs key
    /// "buyiapok" when PRODUCT_NO_ADS or ZOMBIESMACKER395 is processed.
    /// </summary>
    public int buyiapok;

    /// <summary>
    /// Store product ids, registered in InitializePurchasing and matched exactly (ordinal,
    /// case-sensitive) in ProcessPurchase. They are mutable statics, so reassigning one changes
    /// both the registration and the match.
    /// </summary>
    public static string PRODUCT_NO_ADS = "com.obvorio.zombiesmacker.noads";
    public static string ZOMBIESMACKER10 = "zombiesmacker10";
    public static string ZOMBIESMACKER20 = "zombiesmacker20";
    public static string ZOMBIESMACKER45 = "zombiesmacker45";
    public static string ZOMBIESMACKER89 = "zombiesmacker89";
    public static string ZOMBIESMACKER239 = "zombiesmacker239";
    public static string ZOMBIESMACKER395 = "zombiesmacker395";
    public static string ZOMBIESMACKERLUCKY395 = "zombiesmackerlucky395";
    public static string ZOMBIESMACKERLUCKY200 = "zombiesmackerlucky200";
    public static string ZOMBIESMACKERLUCKY120 = "zombiesmackerlucky120";
    public static string ZOMBIESMACKERSHOP6 = "zombiesmackershop6";
    public static string ZOMBIESMACKERSHOP16 = "zombiesmackershop16";
    public static string ZOMBIESMACKERSHOP21 = "zombiesmackershop21";
    public static string ZOMBIESMACKERSHOP23 = "zombiesmackershop23";
    public static string ZOMBIESMACKERSHOPBUYCOINS6 = "zombiesmackershopbuycoins6";
    public static string ZOMBIESMACKERSHOPBUYCOINS16 = "zombiesmackershopbuycoins16";
    public static string ZOMBIESMACKERSHOPBUYCOINS33 = "zombiesmackershopbuycoins33";
    public static string ZOMBIESMACKERSHOPBUYCOINS39 = "zombiesmackershopbuycoins39";
    public static string ZOMBIESMACKERSHOPBUYCOINS87 = "zombiesmackershopbuycoins87";

    /// <summary>
    /// Holds the tagged shop object found for the latest brain purchase, which is handed to
    /// ShopBrainManager.BuyBrain.
    /// </summary>
    GameObject buybrains;

    /// <summary>
    /// Static, so they outlive this component and scene loads; a Purchaser created later sees them
    /// already set and skips initialization. Both stay null until OnInitialized runs.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Awake overwrites this, so when several Purchasers exist the most recently awakened one is
    /// returned.
    /// </summary>
    public static Purchaser Instance { get; set; }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The null check keeps a second Purchaser from initializing the store again once a controller
    /// exists.
    /// </summary>
    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Returns early when already initialized. Every product, including the no-ads one, is
    /// registered as Consumable, so the store lets it be bought repeatedly; the no-ads effect is
    /// kept through PlayerPrefs instead.
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(PRODUCT_NO_ADS, ProductType.Consumable);
        builder.AddProduct(ZOMBIESMACKER10, ProductType.Consumable);
        builder.AddProduct(ZOMBIESMACKER20, ProductType.Consumable);
        builder.AddProduct(ZOMBIESMACKER45, ProductType.Consumable);
        builder.AddProduct(ZOMBIESMACKER89, ProductType.Consumable);
        builder.AddProduct(ZOMBIESMACKER239, ProductType.Consumable);
        builder.AddProduct(ZOMBIESMACKER395, ProductType.Consumable);
        builder.AddProduct(ZOMBIESMACKERLUCKY395, ProductType.Consumable);
        builder.AddProduct(ZOMBIESMACKERLUCKY200, ProductType.Consumable);
        builder.AddProduct(ZOMBIESMACKERLUCKY120, ProductType.Consumable);
        builder.AddProduct(ZOMBIESMACKERSHOP6, ProductType.Consumable);
        builder.AddProduct(ZOMBIESMACKERSHOP16, ProductType.Consumable);
        builder.AddProduct(ZOMBIESMACKERSHOP21, ProductType.Consumable);
        builder.AddProduct(ZOMBIESMACKERSHOP23, ProductType.Consumable);
        builder.AddProduct(ZOMBIESMACKERSHOPBUYCOINS6, ProductType.Consumable);
        builder.AddProduct(ZOMBIESMACKERSHOPBUYCOINS16, ProductType.Consumable);
        builder.AddProduct(ZOMBIESMACKERSHOPBUYCOINS33, ProductType.Consumable);
        builder.AddProduct(ZOMBIESMACKERSHOPBUYCOINS39, ProductType.Consumable);
        builder.AddProduct(ZOMBIESMACKERSHOPBUYCOINS87, ProductType.Consumable);
        // Initialization is asynchronous: the outcome arrives later through OnInitialized or
        // OnInitializeFailed on this object, and Buy calls made before then do nothing.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Requires both references, which OnInitialized always sets together.
    /// </summary>
    bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Each Buy method is a parameterless public entry point, the form a Unity Button OnClick can
    /// call, and forwards one product id to BuyProductID.
    /// </summary>
    public void BuyNoAds()
    {
        BuyProductID(PRODUCT_NO_ADS);
    }

    public void BuyZOMBIESMACKER10()
    {
        BuyProductID(ZOMBIESMACKER10);
    }
    public void BuyZOMBIESMACKER20()
    {
        BuyProductID(ZOMBIESMACKER20);
    }
    public void BuyZOMBIESMACKER45()
    {
        BuyProductID(ZOMBIESMACKER45);
    }
    public void BuyZOMBIESMACKER89()
    {
        BuyProductID(ZOMBIESMACKER89);
    }
    public void BuyZOMBIESMACKER239()
    {
        BuyProductID(ZOMBIESMACKER239);
    }
    public void BuyZOMBIESMACKER395()
    {
        BuyProductID(ZOMBIESMACKER395);
    }
    public void BuyZOMBIESMACKERLUCKY395()
    {
        BuyProductID(ZOMBIESMACKERLUCKY395);
    }
    public void BuyZOMBIESMACKERLUCKY200()
    {
        BuyProductID(ZOMBIESMACKERLUCKY200);
    }
    public void BuyZOMBIESMACKERLUCKY120()
    {
        BuyProductID(ZOMBIESMACKERLUCKY120);
    }
    public void BuyZOMBIESMACKERSHOP6()
    {
        BuyProductID(ZOMBIESMACKERSHOP6);
    }
    public void BuyZOMBIESMACKERSHOP16()
    {
        BuyProductID(ZOMBIESMACKERSHOP16);
    }
    public void BuyZOMBIESMACKERSHOP21()
    {
        BuyProductID(ZOMBIESMACKERSHOP21);
    }
    public void BuyZOMBIESMACKERSHOP23()
    {
        BuyProductID(ZOMBIESMACKERSHOP23);
    }
    public void BuyZOMBIESMACKERSHOPBUYCOINS6()
    {
        BuyProductID(ZOMBIESMACKERSHOPBUYCOINS6);
    }
    public void BuyZOMBIESMACKERSHOPBUYCOINS16()
    {
        BuyProductID(ZOMBIESMACKERSHOPBUYCOINS16);
    }
    public void BuyZOMBIESMACKERSHOPBUYCOINS33()
    {
        BuyProductID(ZOMBIESMACKERSHOPBUYCOINS33);
    }
    public void BuyZOMBIESMACKERSHOPBUYCOINS39()
    {
        BuyProductID(ZOMBIESMACKERSHOPBUYCOINS39);
    }
    public void BuyZOMBIESMACKERSHOPBUYCOINS87()
    {
        BuyProductID(ZOMBIESMACKERSHOPBUYCOINS87);
    }

    /// <summary>
    /// Silently does nothing when the store is not ready, the id is unknown, or the product is not
    /// available to purchase. Otherwise it starts the store purchase flow, whose result comes back
    /// later through ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// From here on IsInitialized returns true for every Purchaser, since the fields are static.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    /// <summary>
    /// With the controller left null, Buy calls keep doing nothing, and Start on a later Purchaser
    /// will try to initialize again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {

    }

    /// <summary>
    /// Compares the purchased id against each constant in turn, and the first match grants its
    /// reward. Rewards are given only if the target singleton exists at this moment. An id that
    /// matches nothing falls through to the empty else branch.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {

        // The no-ads effect removes current ads through the ad script if it exists. It then stores
        // the flag and calls Save at once, so the flag is on disk without waiting for a normal
        // quit.
        if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_NO_ADS, System.StringComparison.Ordinal))
        {
            if (GoogleMobileAdsDemoScript.instance != null)
            {
                GoogleMobileAdsDemoScript.instance.DestroyAll();
            }
            buyiapok = 1;
            PlayerPrefs.SetInt("buyiapok", buyiapok);
            PlayerPrefs.Save();
        }
        else if (string.Equals(args.purchasedProduct.definition.id, ZOMBIESMACKER10, System.StringComparison.Ordinal))
        {
			// Brain packs map in order to tags buy1 through buy6. FindWithTag returns the first
			// active object with that tag, or null if none is active, and that result is passed to
			// BuyBrain.
			buybrains = GameObject.FindWithTag ("buy1");
			if (ShopBrainManager.instanceShop != null)
			{
				ShopBrainManager.instanceShop.BuyBrain(buybrains);
			}
		}
        else if (string.Equals(args.purchasedProduct.definition.id, ZOMBIESMACKER20, System.StringComparison.Ordinal))
        {
			buybrains = GameObject.FindWithTag("buy2");
			if (ShopBrainManager.instanceShop != null)
			{
				ShopBrainManager.instanceShop.BuyBrain(buybrains);
			}
		}
        else if (string.Equals(args.purchasedProduct.definition.id, ZOMBIESMACKER45, System.StringComparison.Ordinal))
        {
			buybrains = GameObject.FindWithTag ("buy3");
			if (ShopBrainManager.instanceShop != null)
			{
				ShopBrainManager.instanceShop.BuyBrain(buybrains);
			}
		}
        else if (string.Equals(args.purchasedProduct.definition.id, ZOMBIESMACKER89, System.StringComparison.Ordinal))
        {
			buybrains = GameObject.FindWithTag ("buy4");
			if (ShopBrainManager.instanceShop != null)
			{
				ShopBrainManager.instanceShop.BuyBrain(buybrains);
			}
		}
        else if (string.Equals(args.purchasedProduct.definition.id, ZOMBIESMACKER239, System.StringComparison.Ordinal))
        {
			buybrains = GameObject.FindWithTag ("buy5");
			if (ShopBrainManager.instanceShop != null)
			{
				ShopBrainManager.instanceShop.BuyBrain(buybrains);
			}
		}
        else if (string.Equals(args.purchasedProduct.definition.id, ZOMBIESMACKER395, System.StringComparison.Ordinal))
        {
			buybrains = GameObject.FindWithTag ("buy6");
			if (ShopBrainManager.instanceShop != null)
			{
				ShopBrainManager.instanceShop.BuyBrain(buybrains);
			}
            // This pack also applies the same no-ads effect as PRODUCT_NO_ADS, after granting its
            // brains.
            if (GoogleMobileAdsDemoScript.instance != null)
            {
                GoogleMobileAdsDemoScript.instance.DestroyAll();
            }
            buyiapok = 1;
            PlayerPrefs.SetInt("buyiapok", buyiapok);
            PlayerPrefs.Save();
        }
        else if (string.Equals(args.purchasedProduct.definition.id, ZOMBIESMACKERLUCKY395, System.StringComparison.Ordinal))
        {
            // Lucky packs grant coins through FortuneWheelManager: LUCKY395 gives 12000, LUCKY200
            // gives 6000 and LUCKY120 gives 3000.
            if (FortuneWheelManager.instancelucky != null)
            {
                FortuneWheelManager.instancelucky.RewardCoins(12000);
            }
		}
        else if (string.Equals(args.purchasedProduct.definition.id, ZOMBIESMACKERLUCKY200, System.StringComparison.Ordinal))
        {
            if (FortuneWheelManager.instancelucky != null)
            {
                FortuneWheelManager.instancelucky.RewardCoins(6000);
            }
		}
        else if (string.Equals(args.purchasedProduct.definition.id, ZOMBIESMACKERLUCKY120, System.StringComparison.Ordinal))
        {
			if (FortuneWheelManager.instancelucky != null)
			{
				FortuneWheelManager.instancelucky.RewardCoins(3000);
			}
		}
        else if (string.Equals(args.purchasedProduct.definition.id, ZOMBIESMACKERSHOP6, System.StringComparison.Ordinal))
        {
			// Shop bundles grant item counts through DialogCall. SHOP6 gives 10 meat and 10 ligh,
			// SHOP16 gives 20 meat and 20 bomb, SHOP21 gives 30 ligh and 30 bomb, and SHOP23 gives
			// 40 of each of the three.
			if (DialogCall.instanceDialogCall != null)
			{
                DialogCall.instanceDialogCall.RewardShopTangMeat(10);//Shop
				DialogCall.instanceDialogCall.RewardShopTangtLigh(10);
			}
		}
        else if (string.Equals(args.purchasedProduct.definition.id, ZOMBIESMACKERSHOP16, System.StringComparison.Ordinal))
        {
			if (DialogCall.instanceDialogCall != null)
			{
				DialogCall.instanceDialogCall.RewardShopTangMeat(20);
				DialogCall.instanceDialogCall.RewardShopTangtBomb(20);
			}
		}
        else if (string.Equals(args.purchasedProduct.definition.id, ZOMBIESMACKERSHOP21, System.StringComparison.Ordinal))
        {
			if (DialogCall.instanceDialogCall != null)
			{
				DialogCall.instanceDialogCall.RewardShopTangtLigh(30);
				DialogCall.instanceDialogCall.RewardShopTangtBomb(30);
			}
		}
        else if (string.Equals(args.purchasedProduct.definition.id, ZOMBIESMACKERSHOP23, System.StringComparison.Ordinal))
        {
			if (DialogCall.instanceDialogCall != null)
			{
				DialogCall.instanceDialogCall.RewardShopTangMeat(40);
				DialogCall.instanceDialogCall.RewardShopTangtLigh(40);
				DialogCall.instanceDialogCall.RewardShopTangtBomb(40);
			}
		}
        else if (string.Equals(args.purchasedProduct.definition.id, ZOMBIESMACKERSHOPBUYCOINS6, System.StringComparison.Ordinal))
        {
			// Coin packs grant coins through FortuneWheelManager: BUYCOINS6 gives 150, 16 gives
			// 400, 33 gives 950, 39 gives 1200 and 87 gives 3600.
			if (FortuneWheelManager.instancelucky != null)
			{
				FortuneWheelManager.instancelucky.RewardCoins(150);
			}
		}
        else if (string.Equals(args.purchasedProduct.definition.id, ZOMBIESMACKERSHOPBUYCOINS16, System.StringComparison.Ordinal))
        {
			if (FortuneWheelManager.instancelucky != null)
			{
				FortuneWheelManager.instancelucky.RewardCoins(400);
			}
		}
        else if (string.Equals(args.purchasedProduct.definition.id, ZOMBIESMACKERSHOPBUYCOINS33, System.StringComparison.Ordinal))
        {
			if (FortuneWheelManager.instancelucky != null)
			{
				FortuneWheelManager.instancelucky.RewardCoins(950);
			}
		}
        else if (string.Equals(args.purchasedProduct.definition.id, ZOMBIESMACKERSHOPBUYCOINS39, System.StringComparison.Ordinal))
        {
			if (FortuneWheelManager.instancelucky != null)
			{
				FortuneWheelManager.instancelucky.RewardCoins(1200);
			}
		}
        else if (string.Equals(args.purchasedProduct.definition.id, ZOMBIESMACKERSHOPBUYCOINS87, System.StringComparison.Ordinal))
        {
			if (FortuneWheelManager.instancelucky != null)
			{
				FortuneWheelManager.instancelucky.RewardCoins(3600);
			}
		}
        else {
        }

        // Complete tells Unity IAP the transaction is finished, so it will not deliver this
        // purchase to ProcessPurchase again.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// A failed or cancelled purchase gets no retry and no message here.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {

    }
}
