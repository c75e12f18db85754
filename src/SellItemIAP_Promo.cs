/*
 * Runs an in-game shop window: it fills price labels, starts payments and grants rewards when a
 * purchase completes. At Start, prices come from CListProduct; when Unity Purchasing calls
 * OnInitialized, the store's localized prices replace them. Both sources also write per-product
 * costs into GameControll for later reporting. UI code must first choose a product id and coin
 * amount with setItem and setCant, then call sell, which shows the loading screen and hands the
 * payment to MarReceive. Completion arrives through ProcessPurchaseQSDK or ProcessPurchase, which
 * both add coins, call giveItems, report codes through GameControll, refresh coin labels, call
 * disableItem and hide the loading screen.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Singleton component kept across scene loads; as an IStoreListener it receives OnInitialized,
/// OnInitializeFailed, ProcessPurchase and OnPurchaseFailed from Unity Purchasing.
/// </summary>
public class SellItemIAP_Promo : MonoBehaviour, IStoreListener {

    /// <summary>
    /// First copy to run Awake; any later copy destroys its own GameObject.
    /// </summary>
    static private SellItemIAP_Promo instance;
    /// <summary>
    /// Null until OnInitialized runs; setValuesOffer checks it before reading prices, and
    /// IsInitialized requires both store references.
    /// </summary>
    private IStoreController m_StoreController;          // The Unity Purchasing system.
    private IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Static, so it is shared by every copy; it holds the id of the pending purchase, and
    /// ProcessPurchase grants rewards only when the purchased id matches it exactly with an ordinal
    /// comparison.
    /// </summary>
    static public string item;
    /// <summary>
    /// Coins added on every completed purchase, both to the "coins" PlayerPrefs value and to the
    /// GetCoins labels, whatever the product.
    /// </summary>
    static public int cant;
    /// <summary>
    /// Set by setCoins, and replaced during purchase handling by the Text tagged "CoinsTxt" when
    /// one exists.
    /// </summary>
    Text coins;
    public GameObject unlimitedLives;
    public GameObject Lives;
    public Text pack1Win;
    public Text pack1Old;
    public Text bundle1;
    public Text bundle1oldPrice;
    public GameObject offerImg1;
    public Text bundle2;
    public Text bundle2oldPrice;
    public GameObject offerImg2;
    public Text bundle3;
    public Text bundle4;
    public Text bundle4oldPrice;
    public GameObject offerImg4;
    public Text coins1;
    public GameObject imgCons1;
    public Text coins2;
    public Text coins3;
    public Text coins4;
    public Text coins5;
    public Text coins6;
    public Text coins7;
    public Text dlc;
    public Text oldPriceShop;
    public Text oldPriceWin;
    public Text PriceSaleWin;
    public Text PriceSaleShop;
    public GameObject SaleBtn;
    public GameObject NoSaleBtn;
    public ShowButtonUI DlcTutorial;
    public GameObject promo1;
    public GameObject promo2;
    public GameObject promo3;
    public GameObject promo4;

    /// <summary>
    /// Both time-offer labels are optional; OnInitialized fills each one only when it is assigned.
    /// </summary>
    public Text timeOffer;
    public Text timeOfferOptional;
    public GameObject dlcPack;
    public GameObject canvasTab;
    public GameObject close;
    public GameObject coinsStore;
    /// <summary>
    /// Update turns this fitter back on whenever it finds it off, and turns it off for the rest of
    /// the frame when the window opens or closes.
    /// </summary>
    public ContentSizeFitter fitContent;
    /// <summary>
    /// Shown by BuyProductID; hidden by OnPurchaseFailed and by both completion handlers.
    /// </summary>
    public GameObject loadingScreen;
    /// <summary>
    /// Fetched in Awake and may be null, which makes Update skip its state tracking.
    /// </summary>
    WindowAnimation winAnimation;
    /// <summary>
    /// Last seen WindowAnimation.IsClosed value; it starts true, so a window that starts closed
    /// causes no reset on the first frame.
    /// </summary>
    bool stateClose = true;
    public static SellItemIAP_Promo Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        //Evitas duplicidad
        if (instance != null && instance != this)
        {
            // Destroy is deferred until the end of the frame, so the rest of Awake still runs for
            // this copy.
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
        // Update reads this cached animation to detect open and close changes.
        winAnimation = this.gameObject.GetComponent<WindowAnimation>();
    }
		void Start ()
		{
       // Fills labels and costs from CListProduct right away, so they have values before the store
       // reports and even if it never does.
       loadDataQuickSDK ();
		}
		

    /// <summary>
    /// Copies each product's price into a fixed GameControll slot: promo_1..4 go to pack1..4cost,
    /// bundle_1..4 to pack5..8cost, coins_1..7 to pack9..15cost, and ruleta_espe, dlc_pack and
    /// time_offer to pack16..18cost. The switches in both purchase handlers read the same slots, so
    /// the mapping must stay aligned in all three places. Every id listed must exist in
    /// CListProduct, because the lookup result is used directly.
    /// </summary>
    void loadDataQuickSDK ()
    {
        Debug.Log ("------> init loadDataQuickSDK");
        GameControll.instance.pack1cost = (float) CListProduct.getProdutById ("promo_1").Price;
        GameControll.instance.pack2cost = (float) CListProduct.getProdutById ("promo_2").Price;
        GameControll.instance.pack3cost = (float) CListProduct.getProdutById ("promo_3").Price;
        GameControll.instance.pack4cost = (float) CListProduct.getProdutById ("promo_4").Price;

        GameControll.instance.pack5cost = (float) CListProduct.getProdutById ("bundle_1").Price;
        // A null TextPrice leaves the label empty instead of null; the promo products get costs
        // here but no labels.
        bundle1.text = CListProduct.getProdutById ("bundle_1").TextPrice != null ? CListProduct.getProdutById("bundle_1").TextPrice:"";
        GameControll.instance.pack6cost = (float) CListProduct.getProdutById ("bundle_2").Price;
        bundle2.text = CListProduct.getProdutById ("bundle_2").TextPrice != null ? CListProduct.getProdutById("bundle_2").TextPrice:"";
        GameControll.instance.pack7cost = (float) CListProduct.getProdutById ("bundle_3").Price;
        bundle3.text = CListProduct.getProdutById ("bundle_3").TextPrice != null ? CListProduct.getProdutById("bundle_3").TextPrice:"";
        GameControll.instance.pack8cost = (float) CListProduct.getProdutById ("bundle_4").Price;
        bundle4.text = CListProduct.getProdutById ("bundle_4").TextPrice != null ? CListProduct.getProdutById("bundle_4").TextPrice:"";

        GameControll.instance.pack9cost = (float) CListProduct.getProdutById ("coins_1").Price;
        coins1.text = CListProduct.getProdutById ("coins_1").TextPrice != null ? CListProduct.getProdutById("coins_1").TextPrice:"";
        GameControll.instance.pack10cost = (float) CListProduct.getProdutById ("coins_2").Price;
        coins2.text = CListProduct.getProdutById ("coins_2").TextPrice != null ? CListProduct.getProdutById("coins_2").TextPrice:"";
        GameControll.instance.pack11cost = (float) CListProduct.getProdutById ("coins_3").Price;
        coins3.text = CListProduct.getProdutById ("coins_3").TextPrice != null ? CListProduct.getProdutById("coins_3").TextPrice:"";
        GameControll.instance.pack12cost = (float) CListProduct.getProdutById ("coins_4").Price;
        coins4.text = CListProduct.getProdutById ("coins_4").TextPrice != null ? CListProduct.getProdutById("coins_4").TextPrice:"";
        GameControll.instance.pack13cost = (float) CListProduct.getProdutById ("coins_5").Price;
        coins5.text = CListProduct.getProdutById ("coins_5").TextPrice != null ? CListProduct.getProdutById("coins_5").TextPrice:"";
        GameControll.instance.pack14cost = (float) CListProduct.getProdutById ("coins_6").Price;
        coins6.text = CListProduct.getProdutById ("coins_6").TextPrice != null ? CListProduct.getProdutById("coins_6").TextPrice:"";
        GameControll.instance.pack15cost = (float) CListProduct.getProdutById ("coins_7").Price;
        coins7.text = CListProduct.getProdutById ("coins_7").TextPrice != null ? CListProduct.getProdutById("coins_7").TextPrice:"";

        // These three products get no label here; their labels are set only in OnInitialized.
        GameControll.instance.pack16cost = (float) CListProduct.getProdutById ("ruleta_espe").Price;
        GameControll.instance.pack17cost = (float) CListProduct.getProdutById ("dlc_pack").Price;
        GameControll.instance.pack18cost = (float) CListProduct.getProdutById ("time_offer").Price;
    }

    void Update()
    {
        // Re-enabling the fitter at the top of each frame undoes the one-frame disable applied
        // below.
        if (fitContent != null)
        {
            if (!fitContent.enabled)
            {
                fitContent.enabled = true;
            }
        }
        if (winAnimation != null)
        {
            // Reacts only to a change in either direction; for example, opening the window flips
            // IsClosed from true to false, so resetText runs once and the fitter is off until the
            // next Update.
            if (stateClose != winAnimation.IsClosed)
            {
                stateClose = winAnimation.IsClosed;
                // coinsStore must carry a GetCoins component, since it is fetched with no null
                // check.
                coinsStore.GetComponent<GetCoins>().resetText();
                if (fitContent != null) {
                    fitContent.enabled = false;
                }
            }
        }
    }
    private bool IsInitialized()
    {
        // True only after OnInitialized has stored both the controller and the extension provider.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Pays for a product listed in CListProduct rather than through the store controller; an
    /// unknown id is logged and returns before the loading screen is shown.
    /// </summary>
    void BuyProductID(string productId)
    {
        Debug.Log(" ------- buyItem ------- "+productId);
        CProduct product = CListProduct.getProdutById(productId);
        if (product == null)
        {
            Debug.Log("BuyProductID: no product " + productId);
            return;
        }
        // The loading screen goes up before Pay; only OnPurchaseFailed or a completion handler
        // takes it down again.
        checkLoadingSceen(true);
        // The price is sent as a whole number of hundredths; rounding to the nearest integer keeps
        // a value like 498.9999 from truncating to 498.
        MarReceive.GetInstance().Pay((int)Math.Round(product.Price * 100), product.Id, product.Name, product.Desc);
    }

    /// <summary>
    /// Must be called before sell, and item must still hold the same id when completion arrives,
    /// because both handlers read it then.
    /// </summary>
    public void setItem(string itemString)
    {
        item = itemString;
    }

    /// <summary>
    /// Sets the coin amount that every completion handler adds, for whatever product is bought
    /// next.
    /// </summary>
    public void setCant(int cantString)
    {
        cant = cantString;
    }

    public void checkLoadingSceen(bool active)
    {
        loadingScreen.SetActive(active);
    }


    public void setCoins(Text coinsGO)
    {
        coins = coinsGO;
    }

    /// <summary>
    /// Buys whatever id item currently holds; if setItem was never called, item is null and the
    /// lookup decides the outcome.
    /// </summary>
    public void sell()
    {
        BuyProductID(item);
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Only logs; nothing is retried and no label changes.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Refreshes only the promo_1 labels from store metadata, and does nothing before the store has
    /// initialized.
    /// </summary>
    public void setValuesOffer()
    {

        if (pack1Win != null)
        {
          if(m_StoreController != null){
            pack1Win.text = m_StoreController.products.WithID ("promo_1").metadata.localizedPriceString;
            decimal cost = m_StoreController.products.WithID ("promo_1").metadata.localizedPrice;
            // The old price is twice the localized price; for example 0.99 shows as "1.98".
            // Concatenating with "" uses the decimal's default formatting, so no currency symbol
            // appears, unlike localizedPriceString.
            pack1Old.text = "" + (2 * cost);
          }

        }

    }

    /// <summary>
    /// Stores the store references, then overwrites the labels and GameControll costs set by
    /// loadDataQuickSDK with the store's localized prices, using the same slot mapping.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        // Same promo_1 update as setValuesOffer, with the doubled old price.
        if (pack1Win != null)
        {
            pack1Win.text = m_StoreController.products.WithID ("promo_1").metadata.localizedPriceString;
            decimal cost = m_StoreController.products.WithID ("promo_1").metadata.localizedPrice;
            pack1Old.text = "" + (2 * cost);
        }

        // The bundle and coin labels are used with no null check, so they must be assigned, unlike
        // pack1Win, timeOffer, timeOfferOptional and dlc.
        bundle1.text = m_StoreController.products.WithID ("bundle_1").metadata.localizedPriceString;
        GameControll.instance.pack5cost = (float) m_StoreController.products.WithID ("bundle_1").metadata.localizedPrice;
        bundle2.text = m_StoreController.products.WithID ("bundle_2").metadata.localizedPriceString;
        GameControll.instance.pack6cost = (float) m_StoreController.products.WithID ("bundle_2").metadata.localizedPrice;
        bundle3.text = m_StoreController.products.WithID ("bundle_3").metadata.localizedPriceString;
        GameControll.instance.pack7cost = (float) m_StoreController.products.WithID ("bundle_3").metadata.localizedPrice;
        bundle4.text = m_StoreController.products.WithID ("bundle_4").metadata.localizedPriceString;
        GameControll.instance.pack8cost = (float) m_StoreController.products.WithID ("bundle_4").metadata.localizedPrice;
        coins1.text = m_StoreController.products.WithID ("coins_1").metadata.localizedPriceString;
        GameControll.instance.pack9cost = (float) m_StoreController.products.WithID ("coins_1").metadata.localizedPrice;
        coins2.text = m_StoreController.products.WithID ("coins_2").metadata.localizedPriceString;
        GameControll.instance.pack10cost = (float) m_StoreController.products.WithID ("coins_2").metadata.localizedPrice;
        coins3.text = m_StoreController.products.WithID ("coins_3").metadata.localizedPriceString;
        GameControll.instance.pack11cost = (float) m_StoreController.products.WithID ("coins_3").metadata.localizedPrice;
        coins4.text = m_StoreController.products.WithID ("coins_4").metadata.localizedPriceString;
        GameControll.instance.pack12cost = (float) m_StoreController.products.WithID ("coins_4").metadata.localizedPrice;
        coins5.text = m_StoreController.products.WithID ("coins_5").metadata.localizedPriceString;
        GameControll.instance.pack13cost = (float) m_StoreController.products.WithID ("coins_5").metadata.localizedPrice;
        coins6.text = m_StoreController.products.WithID ("coins_6").metadata.localizedPriceString;
        GameControll.instance.pack14cost = (float) m_StoreController.products.WithID ("coins_6").metadata.localizedPrice;
        coins7.text = m_StoreController.products.WithID ("coins_7").metadata.localizedPriceString;
        GameControll.instance.pack15cost = (float) m_StoreController.products.WithID ("coins_7").metadata.localizedPrice;
        // These three products only update costs here; their labels are handled just below.
        GameControll.instance.pack16cost = (float) m_StoreController.products.WithID ("ruleta_espe").metadata.localizedPrice;
        GameControll.instance.pack17cost = (float) m_StoreController.products.WithID ("dlc_pack").metadata.localizedPrice;
        GameControll.instance.pack18cost = (float) m_StoreController.products.WithID ("time_offer").metadata.localizedPrice;

        if(timeOffer != null){
          timeOffer.text = m_StoreController.products.WithID("time_offer").metadata.localizedPriceString;
        }
        if(timeOfferOptional != null){
            timeOfferOptional.text = m_StoreController.products.WithID("time_offer").metadata.localizedPriceString;
        }

        if(dlc != null){
          dlc.text = m_StoreController.products.WithID("dlc_pack").metadata.localizedPriceString;
        }


        // The currency code of coins_1 is stored once and passed to fiksuCost for every purchase,
        // whatever product was bought.
        GameControll.instance.coin = m_StoreController.products.WithID("coins_1").metadata.isoCurrencyCode;

        // Each initialization hides the old-price text and offer image of bundle_2 and bundle_4.
        bundle4oldPrice.gameObject.SetActive(false);
        offerImg4.SetActive(false);
        bundle2oldPrice.gameObject.SetActive(false);
        offerImg2.SetActive(false);
    }

    public void OnPurchaseFailed(UnityEngine.Purchasing.Product i, PurchaseFailureReason p)
    {
        // A failed purchase only hides the loading screen; item, cant and all balances stay
        // unchanged.
        checkLoadingSceen(false);
    }

    /// <summary>
    /// Grants the product named by the parameter, which hides the static item inside this method,
    /// with no id check; cant is still the static amount. The steps match ProcessPurchase, so a
    /// change to one usually needs the same change in the other.
    /// </summary>
    public void ProcessPurchaseQSDK(string item)
    {
        // The balance before the purchase is saved under "coinsAux", and the new balance is
        // written after giveItems; for example, with coins 100 and cant 50, coinsAux becomes 100
        // and coins becomes 150.
        int coinsAux = PlayerPrefs.GetInt("coins");
        PlayerPrefs.SetInt("coinsAux",coinsAux);
        coinsAux += cant;
           giveItems(item);
        PlayerPrefs.SetInt("coins", coinsAux);

        // For the DLC: close the window if it is open, increase "DLCNumber" by one, hide the pack
        // and its parent, then start the DLC tutorial.
        if (item == "dlc_pack")
        {
            WindowAnimation winAnim= gameObject.GetComponent<WindowAnimation>();
            if (!winAnim.IsClosed)
            {
                winAnim.HideWindow();
            }
            int dlcLocked = PlayerPrefs.GetInt("DLCNumber");
            PlayerPrefs.SetInt("DLCNumber", (dlcLocked+1));
            dlcPack.transform.parent.gameObject.SetActive(false);
            dlcPack.SetActive(false);
            DlcTutorial.DlcTutorial();
        }

        // An id not in the switch keeps these zeros, and the reporting calls below still run with
        // them.
        int purchaseCode = 0;
        int GA_code = 0;
        float pack_cost = 0;


        // bundle_3, bundle_4 and all coins_ ids share purchaseCode 7 and GA_code 858; the later
        // ids get codes 8, 9 and 10. pack_cost reads the slot filled for that id at load and at
        // store initialization.
        switch (item)
        {
        case "promo_1":
            purchaseCode = 1;
            GA_code = 17;
            pack_cost = GameControll.instance.pack1cost;
            break;
        case "promo_2":
            purchaseCode = 2;
            GA_code = 51;
            pack_cost = GameControll.instance.pack2cost;
            break;
        case "promo_3":
            purchaseCode = 3;
            GA_code = 86;
            pack_cost = GameControll.instance.pack3cost;
            break;
        case "promo_4":
            purchaseCode = 4;
            GA_code = 137;
            pack_cost = GameControll.instance.pack4cost;
            break;
        case "bundle_1":
            purchaseCode = 5;
            GA_code = 172;
            pack_cost = GameControll.instance.pack5cost;
            break;
        case "bundle_2":
            purchaseCode = 6;
            GA_code = 343;
            pack_cost = GameControll.instance.pack6cost;
            break;
        case "bundle_3":
            purchaseCode = 7;
            GA_code = 858;
            pack_cost = GameControll.instance.pack7cost;
            break;
        case "bundle_4":
            purchaseCode = 7;
            GA_code = 858;
            pack_cost = GameControll.instance.pack8cost;
            break;
        case "coins_1":
            purchaseCode = 7;
            GA_code = 858;
            pack_cost = GameControll.instance.pack9cost;
            break;
        case "coins_2":
            purchaseCode = 7;
            GA_code = 858;
            pack_cost = GameControll.instance.pack10cost;
            break;
        case "coins_3":
            purchaseCode = 7;
            GA_code = 858;
            pack_cost = GameControll.instance.pack11cost;
            break;
        case "coins_4":
            purchaseCode = 7;
            GA_code = 858;
            pack_cost = GameControll.instance.pack12cost;
            break;
        case "coins_5":
            purchaseCode = 7;
            GA_code = 858;
            pack_cost = GameControll.instance.pack13cost;
            break;
        case "coins_6":
            purchaseCode = 7;
            GA_code = 858;
            pack_cost = GameControll.instance.pack14cost;
            break;
        case "coins_7":
            purchaseCode = 7;
            GA_code = 858;
            pack_cost = GameControll.instance.pack15cost;
            break;
        case "ruleta_espe":
            purchaseCode = 8;
            GA_code = 858;
            pack_cost = GameControll.instance.pack16cost;
            break;
        case "dlc_pack":
            purchaseCode = 9;
            GA_code = 858;
            pack_cost = GameControll.instance.pack17cost;
            break;
        case "time_offer":
            purchaseCode = 10;
            GA_code = 858;
            pack_cost = GameControll.instance.pack18cost;
            break;
        }

        // Reporting uses the codes chosen above and the level returned by SqlQuery.getMaxLevel;
        // fiksuCost also receives the stored currency code.
        GameControll.instance.GA_moneyPurchase(GA_code,purchaseCode,SqlQuery.getMaxLevel());
        GameControll.instance.fiksuCost(pack_cost, purchaseCode, GameControll.instance.coin);
        // canvasTab is optional; when it is set, its ChangeOrder window is closed after every
        // purchase.
        if(canvasTab != null){
          canvasTab.GetComponent<ChangeOrder>().closeWindow();
        }

        // The "CoinsTxt" label exists only in some scenes; when found, it replaces the coins field
        // and gets cant added through its GetCoins component.
        if (UnityEngine.GameObject.FindGameObjectWithTag("CoinsTxt") != null)
        {
            coins = GameObject.FindGameObjectWithTag("CoinsTxt").GetComponent<Text>();
            coins.GetComponent<GetCoins>().addCoins(cant);
        }
        // The store's own label is always updated, so coinsStore must be assigned.
        coinsStore.GetComponent<GetCoins>().addCoins(cant);
        
        // Only promo ids change anything in disableItem; other ids just re-run its all-promos
        // check.
        disableItem(item);
        checkLoadingSceen(false);

        // Only these two products close this window once the purchase is processed.
        if (item == "time_offer" || item == "promo_1")
        {
            gameObject.GetComponent<WindowAnimation>().HideWindow();
        }
    }

    /// <summary>
    /// Store callback. Rewards are granted only when the purchased id matches item; the result is
    /// Complete either way, so the store treats the transaction as finished even when nothing was
    /// granted.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (String.Equals(e.purchasedProduct.definition.id, item, StringComparison.Ordinal))
        {

            Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", e.purchasedProduct.definition.id));

            // Same balance handling as ProcessPurchaseQSDK: "coinsAux" keeps the old value and
            // "coins" gets old plus cant.
            int coinsAux = PlayerPrefs.GetInt("coins");
            PlayerPrefs.SetInt("coinsAux",coinsAux);
            coinsAux += cant;
            giveItems(item);
            PlayerPrefs.SetInt("coins", coinsAux);
            if (item == "dlc_pack")
            {
                WindowAnimation winAnim= gameObject.GetComponent<WindowAnimation>();
                if (!winAnim.IsClosed)
                {
                    winAnim.HideWindow();
                }
                int dlcLocked = PlayerPrefs.GetInt("DLCNumber");
                PlayerPrefs.SetInt("DLCNumber", (dlcLocked+1));
                dlcPack.transform.parent.gameObject.SetActive(false);
                dlcPack.SetActive(false);
                DlcTutorial.DlcTutorial();
            }

            int purchaseCode = 0;
            int GA_code = 0;
            float pack_cost = 0;


            // Same code and cost mapping as in ProcessPurchaseQSDK.
            switch (item)
            {
            case "promo_1":
                purchaseCode = 1;
                GA_code = 17;
                pack_cost = GameControll.instance.pack1cost;
                break;
            case "promo_2":
                purchaseCode = 2;
                GA_code = 51;
                pack_cost = GameControll.instance.pack2cost;
                break;
            case "promo_3":
                purchaseCode = 3;
                GA_code = 86;
                pack_cost = GameControll.instance.pack3cost;
                break;
            case "promo_4":
                purchaseCode = 4;
                GA_code = 137;
                pack_cost = GameControll.instance.pack4cost;
                break;
            case "bundle_1":
                purchaseCode = 5;
                GA_code = 172;
                pack_cost = GameControll.instance.pack5cost;
                break;
            case "bundle_2":
                purchaseCode = 6;
                GA_code = 343;
                pack_cost = GameControll.instance.pack6cost;
                break;
            case "bundle_3":
                purchaseCode = 7;
                GA_code = 858;
                pack_cost = GameControll.instance.pack7cost;
                break;
            case "bundle_4":
                purchaseCode = 7;
                GA_code = 858;
                pack_cost = GameControll.instance.pack8cost;
                break;
            case "coins_1":
                purchaseCode = 7;
                GA_code = 858;
                pack_cost = GameControll.instance.pack9cost;
                break;
            case "coins_2":
                purchaseCode = 7;
                GA_code = 858;
                pack_cost = GameControll.instance.pack10cost;
                break;
            case "coins_3":
                purchaseCode = 7;
                GA_code = 858;
                pack_cost = GameControll.instance.pack11cost;
                break;
            case "coins_4":
                purchaseCode = 7;
                GA_code = 858;
                pack_cost = GameControll.instance.pack12cost;
                break;
            case "coins_5":
                purchaseCode = 7;
                GA_code = 858;
                pack_cost = GameControll.instance.pack13cost;
                break;
            case "coins_6":
                purchaseCode = 7;
                GA_code = 858;
                pack_cost = GameControll.instance.pack14cost;
                break;
            case "coins_7":
                purchaseCode = 7;
                GA_code = 858;
                pack_cost = GameControll.instance.pack15cost;
                break;
            case "ruleta_espe":
                purchaseCode = 8;
                GA_code = 858;
                pack_cost = GameControll.instance.pack16cost;
                break;
            case "dlc_pack":
                purchaseCode = 9;
                GA_code = 858;
                pack_cost = GameControll.instance.pack17cost;
                break;
            case "time_offer":
                purchaseCode = 10;
                GA_code = 858;
                pack_cost = GameControll.instance.pack18cost;
                break;
            }

            GameControll.instance.GA_moneyPurchase(GA_code,purchaseCode,SqlQuery.getMaxLevel());
            GameControll.instance.fiksuCost(pack_cost, purchaseCode, GameControll.instance.coin);
            if(canvasTab != null){
              canvasTab.GetComponent<ChangeOrder>().closeWindow();
            }

            if (UnityEngine.GameObject.FindGameObjectWithTag("CoinsTxt") != null)
            {
                coins = GameObject.FindGameObjectWithTag("CoinsTxt").GetComponent<Text>();
                coins.GetComponent<GetCoins>().addCoins(cant);
            }
            coinsStore.GetComponent<GetCoins>().addCoins(cant);
            
            disableItem(item);
            checkLoadingSceen(false);
        }

        // This check is outside the id match, so the window hides whenever item is time_offer or
        // promo_1, even if another product was the one purchased.
        if (item == "time_offer" || item == "promo_1")
        {
            gameObject.GetComponent<WindowAnimation>().HideWindow();
        }

        return PurchaseProcessingResult.Complete;
    }

    IEnumerator waitAsecond(string item, PurchaseEventArgs e)
    {
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Marks a bought promo as used by setting its flag to 0 and hiding its offer object; other ids
    /// skip the switch.
    /// </summary>
    public void disableItem(string item)
    {
        switch (item)
        {
        case "promo_1":
            PlayerPrefs.SetInt("promo1",0);
            promo1.SetActive(false);
            break;
        case "promo_2":
            PlayerPrefs.SetInt("promo2",0);
            promo2.SetActive(false);
            break;
        case "promo_3":
            PlayerPrefs.SetInt("promo3",0);
            promo3.SetActive(false);
            break;
        case "promo_4":
            PlayerPrefs.SetInt("promo4",0);
            promo4.SetActive(false);
            break;
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so promos never stored count as used;
        // for example, with promo1..3 at 0 and promo4 never set, "promo" becomes 0.
        if (PlayerPrefs.GetInt("promo1") == 0 && PlayerPrefs.GetInt("promo2") == 0 && PlayerPrefs.GetInt("promo3") == 0 && PlayerPrefs.GetInt("promo4") == 0) {
            PlayerPrefs.SetInt("promo",0);
        }
    }
    /// <summary>
    /// Adds the same amount to all eight power-up counters: promo_1 adds 1 to the five PowerUp keys
    /// and 2 to the three Number...Powers keys; promo_2 adds 6, promo_3 12, promo_4 17, bundle_1 1,
    /// bundle_2 3, bundle_3 8 and bundle_4 17. Coin packs and the other ids grant nothing here,
    /// only the coins added by the caller. Keys never stored start from 0.
    /// </summary>
    public void giveItems(string item)
    {
        switch (item)
        {
        case "promo_1":
            {
                PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + 1);
                PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + 1);
                PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + 1);
                PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + 1);
                PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + 1);

                PlayerPrefs.SetInt("NumberBombsPowers", PlayerPrefs.GetInt("NumberBombsPowers") + 2);
                PlayerPrefs.SetInt("NumberArrowPowers", PlayerPrefs.GetInt("NumberArrowPowers") + 2);
                PlayerPrefs.SetInt("NumberBoxesPowers", PlayerPrefs.GetInt("NumberBoxesPowers") + 2);
            }
            break;
        case "promo_2":
            {
                PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + 6);
                PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + 6);
                PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + 6);
                PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + 6);
                PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + 6);

                PlayerPrefs.SetInt("NumberBombsPowers", PlayerPrefs.GetInt("NumberBombsPowers") + 6);
                PlayerPrefs.SetInt("NumberArrowPowers", PlayerPrefs.GetInt("NumberArrowPowers") + 6);
                PlayerPrefs.SetInt("NumberBoxesPowers", PlayerPrefs.GetInt("NumberBoxesPowers") + 6);
            }
            break;
        case "promo_3":
            {
                PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + 12);
                PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + 12);
                PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + 12);
                PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + 12);
                PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + 12);

                PlayerPrefs.SetInt("NumberBombsPowers", PlayerPrefs.GetInt("NumberBombsPowers") + 12);
                PlayerPrefs.SetInt("NumberArrowPowers", PlayerPrefs.GetInt("NumberArrowPowers") + 12);
                PlayerPrefs.SetInt("NumberBoxesPowers", PlayerPrefs.GetInt("NumberBoxesPowers") + 12);
            }
            break;
        case "promo_4":
            {
                PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + 17);
                PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + 17);
                PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + 17);
                PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + 17);
                PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + 17);

                PlayerPrefs.SetInt("NumberBombsPowers", PlayerPrefs.GetInt("NumberBombsPowers") + 17);
                PlayerPrefs.SetInt("NumberArrowPowers", PlayerPrefs.GetInt("NumberArrowPowers") + 17);
                PlayerPrefs.SetInt("NumberBoxesPowers", PlayerPrefs.GetInt("NumberBoxesPowers") + 17);
            }
            break;
        case "bundle_1":
            {
                PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + 1);
                PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + 1);
                PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + 1);
                PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + 1);
                PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + 1);

                PlayerPrefs.SetInt("NumberBombsPowers", PlayerPrefs.GetInt("NumberBombsPowers") + 1);
                PlayerPrefs.SetInt("NumberArrowPowers", PlayerPrefs.GetInt("NumberArrowPowers") + 1);
                PlayerPrefs.SetInt("NumberBoxesPowers", PlayerPrefs.GetInt("NumberBoxesPowers") + 1);
            }
            break;
        case "bundle_2":
            {
                PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + 3);
                PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + 3);
                PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + 3);
                PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + 3);
                PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + 3);

                PlayerPrefs.SetInt("NumberBombsPowers", PlayerPrefs.GetInt("NumberBombsPowers") + 3);
                PlayerPrefs.SetInt("NumberArrowPowers", PlayerPrefs.GetInt("NumberArrowPowers") + 3);
                PlayerPrefs.SetInt("NumberBoxesPowers", PlayerPrefs.GetInt("NumberBoxesPowers") + 3);
            }
            break;
        case "bundle_3":
            {
                PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + 8);
                PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + 8);
                PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + 8);
                PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + 8);
                PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + 8);

                PlayerPrefs.SetInt("NumberBombsPowers", PlayerPrefs.GetInt("NumberBombsPowers") + 8);
                PlayerPrefs.SetInt("NumberArrowPowers", PlayerPrefs.GetInt("NumberArrowPowers") + 8);
                PlayerPrefs.SetInt("NumberBoxesPowers", PlayerPrefs.GetInt("NumberBoxesPowers") + 8);
            }
            break;
        case "bundle_4":
            {
                PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + 17);
                PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + 17);
                PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + 17);
                PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + 17);
                PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + 17);

                PlayerPrefs.SetInt("NumberBombsPowers", PlayerPrefs.GetInt("NumberBombsPowers") + 17);
                PlayerPrefs.SetInt("NumberArrowPowers", PlayerPrefs.GetInt("NumberArrowPowers") + 17);
                PlayerPrefs.SetInt("NumberBoxesPowers", PlayerPrefs.GetInt("NumberBoxesPowers") + 17);
            }
            break;
        }
    }
    /// <summary>
    /// Gives unlimited lives for time only while the TakeTime count on "LifesDirector" is below
    /// time; otherwise nothing changes. An object named "LifesDirector" with TakeTime must exist,
    /// because the lookup is used directly.
    /// </summary>
    public void unilimitedFreeHours(int time)
    {
        GameObject director = GameObject.Find("LifesDirector");
        if (director.GetComponent<TakeTime>().getActualSeconds() < time) {
            // Sets the "Unlimited" flag, swaps the optional lives objects, sets "Lifes" to 4 and
            // "BugReward" to "claimed", then lets TakeTime start the countdown with time.
            PlayerPrefs.SetInt("Unlimited",1);
            if(Lives != null){
              Lives.SetActive(false);
            }

            if(unlimitedLives != null){
              unlimitedLives.SetActive (true);
            }
            PlayerPrefs.SetInt("Lifes",4);
            PlayerPrefs.SetString ("BugReward", "claimed");
            director.GetComponent<TakeTime>().UnlimitedLivesActive(time);
        }
    }
}
