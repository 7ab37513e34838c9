/*
 * Drives the home screen: Start shows an ad, spawns parking places and slots, then restores saved
 * planes and gift boxes from a JSON string in CPlayerPrefs. A purchase debits coins or rubies
 * depending on the plane index, puts a plane or box in an empty parking place, and raises the
 * stored price for that index. Dialogs are shown and hidden by toggling their GameObjects, and
 * IsDialogShowed lets the level bonus wait until the others close. On pause or quit the parked
 * planes and boxes are saved and an "offline_earning" time is stamped, which
 * CheckAndShowOfflineEarning reads later. Many entry points first try rewarded video slots 0, 1
 * and 2 in that order, falling back to an interstitial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ConsoliDLL;
using Bravivio;

/// <summary>
/// Awake stores the latest instance in the static field, and other components reach this controller
/// through HomeController.instance.
/// </summary>
public class HomeController : BaseController
{
    /// <summary>
    /// Indexed by plane index, which is the saved level minus 1 (see LoadGame); an index at or past
    /// Const.RUBY_PLANE_INDEX is paid for in rubies.
    /// </summary>
    public Plane[] planePrefabs;
    public GiftBox boxPrefab;
    public UnityEngine.UI.Text buyPrice;
    public ParkingManager parkingManager;
    public RunSlotManager slotManager;
    public PlayerLevel playerLevel;
    public CareerDialog career;
    public ShopDialog shop;
    public ExchangeSpeedDialog exchangeDialog;
    public SpeedX2Dialog speedX2Dialog;
    public MergePlane mergePlane;
    public LevelUpBonus levelBonus;
    public GameObject deleteBin;
    public GameObject coinEffectPrefab;
    public GuideManager guideManager;
    public OfflineEarning offEarning;
    public RubyShop rubyShop;
    public GameObject removeAdButton;
    public GameObject restoreButton;

    public static HomeController instance = null;

    protected override void Awake()
    {
        // Loading starts here, before Start, so that the availability checks for slots 0, 1 and 2
        // there can succeed.
        ConsoliAds.Instance.LoadRewarded (0);
        ConsoliAds.Instance.LoadRewarded (1);
        ConsoliAds.Instance.LoadRewarded (2);
        base.Awake();
        // Assigned after base.Awake, so anything reading instance before this Awake runs gets
        // null.
        instance = this;
    }

    protected override void Start()
    {
        ConsoliAds.Instance.ShowBanner (0);
        // Only the first available slot is shown; interstitial 1 is the fallback. The same chain
        // recurs below with different fallback interstitial ids.
        if(ConsoliAds.Instance.IsRewardedVideoAvailable(0))
            ConsoliAds.Instance.ShowRewardedVideo (0);
        else if(ConsoliAds.Instance.IsRewardedVideoAvailable(1))
            ConsoliAds.Instance.ShowRewardedVideo (1);
        else if(ConsoliAds.Instance.IsRewardedVideoAvailable(2))
            ConsoliAds.Instance.ShowRewardedVideo (2);
        else
            ConsoliAds.Instance.ShowInterstitial (1);

        base.Start();
        // Main music is skipped while Utils.IsSpeedX2 reports true.
        if (!Utils.IsSpeedX2())
        {
            Music.instance.Play(Music.Type.MainMusic);
        }
        // InitGame calls parkingManager.SpawnPlaces before LoadGame calls parkingManager.GetPlace,
        // so keep this order.
        InitGame();
        LoadGame();

        if(CUtils.IsAdsRemoved())
        {
            removeAdButton.SetActive(false);
        }

        // Hidden whether or not ads were removed.
        restoreButton.SetActive (false);
    }

    void InitGame()
    {
        parkingManager.SpawnPlaces();
        slotManager.InitSlots();
        // Fires the balance-changed callback directly so listeners show current balances before
        // any transaction happens.
        CurrencyController.onBalanceChanged();
        UpdatePrice();

        // While the guide is unfinished, it refreshes half a second after setup.
        if (!Utils.IsGuideDone())
        {
            guideManager.UpdateAfter(0.5f);
        }
    }

    public void UpdatePrice()
    {
        int index = Utils.GetCurrentPlaneIndex();
        this.buyPrice.text = Utils.GetPrice(index).ToString();
    }

    public void OnBuyClick()
    {
        // An ad is shown on every buy click, whether or not the purchase then succeeds.
        if(ConsoliAds.Instance.IsRewardedVideoAvailable(0))
            ConsoliAds.Instance.ShowRewardedVideo (0);
        else if(ConsoliAds.Instance.IsRewardedVideoAvailable(1))
            ConsoliAds.Instance.ShowRewardedVideo (1);
        else if(ConsoliAds.Instance.IsRewardedVideoAvailable(2))
            ConsoliAds.Instance.ShowRewardedVideo (2);
        else
            ConsoliAds.Instance.ShowInterstitial (1);
        
        Sound.instance.Play(Sound.Others.Buy);
        int index = Utils.GetCurrentPlaneIndex();
        // hasBox is false, so the bought plane appears directly rather than inside a gift box.
        CheckAndSpawnNewPlane(index, false);

        if (!Utils.IsGuideDone())
        {
            // The counter rises on every buy click, because CheckAndSpawnNewPlane returns nothing
            // about success; at exactly 2 the guides are hidden, and the guide still refreshes
            // after 1 second.
            Utils.SetBuyedPlane(Utils.GetBuyedPlane() + 1);
            if(Utils.GetBuyedPlane() == 2)
            {
                guideManager.HideGuides();
            }


            guideManager.UpdateAfter(1f);
        }
    }

    /// <summary>
    /// Checks the balance first and debits only once an empty place is found, so a full lot costs
    /// nothing. Balance 2 pays for ruby planes and balance 0 for coin planes.
    /// </summary>
    public void CheckAndSpawnNewPlane(int index, bool hasBox)
    {
        // Indices 8 and up are ruby planes.
        bool isRuby = index >= Const.RUBY_PLANE_INDEX;
        int price = isRuby ? Utils.GetPriceRuby(index) : Utils.GetPrice(index);
        if (CurrencyController.GetBalance(isRuby ? 2 : 0) >= price)
        {
            //create new plane and put it to the newly empty place
            ParkingPlace emptyPlace = parkingManager.GetEmptyPlace();
            if (emptyPlace != null)
            {
                CurrencyController.DebitBalance(isRuby ? 2 : 0, price);

                if (hasBox)
                {
                    SpawnABox(index, emptyPlace);
                }
                else
                {
                    SpawnAPlane(index, emptyPlace);
                }

                //increase plane price by
                float incPercent = isRuby ? 2 : ConfigController.Config.priceIncreasePercent;
                // Coin example: price 1000 at priceIncreasePercent 10 gives (int)(1000 * 1.1) =
                // 1100. The cast truncates, so price 5 at 10% gives (int)5.5 = 5 and stays the
                // same. Ruby prices rise by a flat 2, e.g. 10 to 12, and incPercent is not used
                // for them.
                int newPrice = isRuby ? (price + 2) : (int)(price * (1 + (incPercent / 100f)));

                if (isRuby)
                {
                    // Ruby and coin prices are stored separately per index.
                    Utils.SetPriceRuby(index, newPrice);
                }
                else
                {
                    Utils.SetPrice(index, newPrice);
                }

               
                //update price to buy new plane
                UpdatePrice();
            }
            else
            {
                Toast.instance.ShowMessage("No more parking space!", 2f);
            }
        }
        else
        {
            // The message names the currency that was checked.
            Toast.instance.ShowMessage("Not enough " + (isRuby ? "rubies" : "coins") + "!", 2f);
        }
    }

    public Plane SpawnAPlane(int planeIndex, ParkingPlace parkPlace, bool scaleUp = false)
    {
        // Created at the origin, then parented to the place, scaled to 0.6 and moved onto the
        // place's world position.
        Plane newPlane = Instantiate(planePrefabs[planeIndex], Vector3.zero, Quaternion.identity);
        newPlane.transform.SetParent(parkPlace.transform);
        newPlane.transform.localScale = Vector3.one * 0.6f;
        newPlane.transform.position = parkPlace.transform.position;

        // SaveGame reads this back-reference to get the place index.
        newPlane.parkingPlace = parkPlace;

        if(scaleUp)
        {
            // Only callers that pass scaleUp play the MergeDone animator state; LoadGame and
            // purchases use the default false.
            newPlane.GetComponent<Animator>().Play("MergeDone");
        }
        return newPlane;
    }

    public GiftBox SpawnABox(int planeIndex, ParkingPlace parkPlace)
    {
        GiftBox box = Instantiate(boxPrefab, Vector3.zero, Quaternion.identity);
        box.transform.SetParent(parkPlace.transform);
        box.transform.localScale = Vector3.one;
        box.transform.position = parkPlace.transform.position;

        // The box keeps a plane index, which SaveGame converts to a 1-based level.
        box.SetUpBox(planeIndex, parkPlace);
        return box;
    }

    public void ShowCareerDialog()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        career.gameObject.SetActive(true);
        career.ShowDialog();
            // The fallback here is interstitial 2.
            if(ConsoliAds.Instance.IsRewardedVideoAvailable(0))
                ConsoliAds.Instance.ShowRewardedVideo (0);
            else if (ConsoliAds.Instance.IsRewardedVideoAvailable(1))
                ConsoliAds.Instance.ShowRewardedVideo (1);
            else if(ConsoliAds.Instance.IsRewardedVideoAvailable(2))
                ConsoliAds.Instance.ShowRewardedVideo (2);
            else
                ConsoliAds.Instance.ShowInterstitial (2);
    }

    public void ShowShopDialog()
    {
        shop.gameObject.SetActive(true);
        shop.ShowDialog();

        if(ConsoliAds.Instance.IsRewardedVideoAvailable(0))
            ConsoliAds.Instance.ShowRewardedVideo (0);
        else if(ConsoliAds.Instance.IsRewardedVideoAvailable(1))
            ConsoliAds.Instance.ShowRewardedVideo (1);
        else if(ConsoliAds.Instance.IsRewardedVideoAvailable(2))
            ConsoliAds.Instance.ShowRewardedVideo (2);
        else
            ConsoliAds.Instance.ShowInterstitial (1);
    }

    /// <summary>
    /// Each branch shows an ad and credits Config.rewardedVideoAmount to balance 2 right after the
    /// show call, including the interstitial fallback. The message uses "ruby" only when the amount
    /// is exactly 1.
    /// </summary>
    public void ShowExchangeDialog()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        if(ConsoliAds.Instance.IsRewardedVideoAvailable(0))
        {
            ConsoliAds.Instance.ShowRewardedVideo (0);
            int free0 = ConfigController.Config.rewardedVideoAmount;
            Toast.instance.ShowMessage("You got " + free0 + " free " + (free0 == 1 ? "ruby" : "rubies"), 2f);

            CurrencyController.CreditBalance(2, free0);
        }
        else if(ConsoliAds.Instance.IsRewardedVideoAvailable(1))
        {
            ConsoliAds.Instance.ShowRewardedVideo (1);
            int free1 = ConfigController.Config.rewardedVideoAmount;
            Toast.instance.ShowMessage("You got " + free1 + " free " + (free1 == 1 ? "ruby" : "rubies"), 2f);

            CurrencyController.CreditBalance(2, free1);
        }
        else if(ConsoliAds.Instance.IsRewardedVideoAvailable(2))
        {
            ConsoliAds.Instance.ShowRewardedVideo (2);
            int free2 = ConfigController.Config.rewardedVideoAmount;
            Toast.instance.ShowMessage("You got " + free2 + " free " + (free2 == 1 ? "ruby" : "rubies"), 2f);

            CurrencyController.CreditBalance(2, free2);
        }
        else
        {
            ConsoliAds.Instance.ShowInterstitial (0);
            int free = ConfigController.Config.rewardedVideoAmount;
            Toast.instance.ShowMessage("You got " + free + " free " + (free == 1 ? "ruby" : "rubies"), 2f);

            CurrencyController.CreditBalance(2, free);
        }
    }

    /// <summary>
    /// Uses the same ad-and-credit branches as ShowExchangeDialog, then plays a button sound.
    /// </summary>
    public void ShowRubyShop()
    {
        if(ConsoliAds.Instance.IsRewardedVideoAvailable(0))
        {
            ConsoliAds.Instance.ShowRewardedVideo (0);
            int free0 = ConfigController.Config.rewardedVideoAmount;
            Toast.instance.ShowMessage("You got " + free0 + " free " + (free0 == 1 ? "ruby" : "rubies"), 2f);

            CurrencyController.CreditBalance(2, free0);
        }
        else if(ConsoliAds.Instance.IsRewardedVideoAvailable(1))
        {
            ConsoliAds.Instance.ShowRewardedVideo (1);
            int free1 = ConfigController.Config.rewardedVideoAmount;
            Toast.instance.ShowMessage("You got " + free1 + " free " + (free1 == 1 ? "ruby" : "rubies"), 2f);

            CurrencyController.CreditBalance(2, free1);
        }
        else if(ConsoliAds.Instance.IsRewardedVideoAvailable(2))
        {
            ConsoliAds.Instance.ShowRewardedVideo (2);
            int free2 = ConfigController.Config.rewardedVideoAmount;
            Toast.instance.ShowMessage("You got " + free2 + " free " + (free2 == 1 ? "ruby" : "rubies"), 2f);

            CurrencyController.CreditBalance(2, free2);
        }
        else
        {
            ConsoliAds.Instance.ShowInterstitial (0);
            int free = ConfigController.Config.rewardedVideoAmount;
            Toast.instance.ShowMessage("You got " + free + " free " + (free == 1 ? "ruby" : "rubies"), 2f);

            CurrencyController.CreditBalance(2, free);
        }
        Sound.instance.PlayButton(Sound.Button.Default);
    }

    public void ShowSpeedX2Dialog()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        speedX2Dialog.gameObject.SetActive(true);
        speedX2Dialog.ShowDialog();

        // Uses the CUtils interstitial helper rather than the ConsoliAds chain.
        CUtils.ShowInterstitialAd();
    }

    public void ShowMergeNewPlane(int fromIndex)
    {
        mergePlane.gameObject.SetActive(true);
        mergePlane.ShowMergePlane(fromIndex);
    }

    public void ShowLevelBonus(int newLevel)
    {
        // Runs as a coroutine so the bonus can wait for other dialogs.
        StartCoroutine(IEShowBonus(newLevel));
    }

    IEnumerator IEShowBonus(int newLevel)
    {
        // Polls every 0.5 s. levelBonus counts in IsDialogShowed, so a second bonus started while
        // one is open waits until that one closes.
        while (IsDialogShowed())
        {
            yield return new WaitForSeconds(0.5f);
        }
        levelBonus.gameObject.SetActive(true);
        levelBonus.ShowLevelUpBonus(newLevel);
    }

    public bool IsDialogShowed()
    {
        // Checks six dialogs; rubyShop and offEarning are not checked, so the bonus can appear
        // over them.
        return mergePlane.gameObject.activeSelf || shop.gameObject.activeSelf || career.gameObject.activeSelf || exchangeDialog.gameObject.activeSelf || speedX2Dialog.gameObject.activeSelf || levelBonus.gameObject.activeSelf;
    }

    /// <summary>
    /// Hides only the career, exchange and speed dialogs; the others have their own close methods.
    /// </summary>
    public void CloseDialog()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        career.gameObject.SetActive(false);
        exchangeDialog.gameObject.SetActive(false);
        speedX2Dialog.gameObject.SetActive(false);
    }

    public void CloseShop()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        shop.gameObject.SetActive(false);
        // Closing the shop also tells parkingManager to open gift boxes.
        parkingManager.OpenGiftBoxes();
    }

    public void CloseRubyShop()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        rubyShop.gameObject.SetActive(false);
    }

    public void CloseMergePlane()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        mergePlane.gameObject.SetActive(false);
    }

    public void CloseBonus()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        levelBonus.gameObject.SetActive(false);
    }

    public void CloseOffEarning()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        offEarning.gameObject.SetActive(false);
    }

    public void SaveGame()
    {
        //save before quitting
        SaveObject savedObj = new SaveObject();
        // Objects are collected first and then converted. A place that is not empty but returns
        // neither a plane nor a box adds nothing.
        List<Plane> listPlanes = new List<Plane>();
        List<GiftBox> listBoxes = new List<GiftBox>();

        //Get all parked plane and box
        foreach (ParkingPlace p in parkingManager.places)
        {
            if (!p.IsEmpty())
            {
                Plane pl = p.GetPlane();
                if (pl != null)
                {
                    listPlanes.Add(pl);
                }
                else
                {
                    GiftBox b = p.GetBox();
                    if (b != null)
                    {
                        listBoxes.Add(b);
                    }
                }
            }
        }

        //Save planes
        foreach (Plane pl in listPlanes)
        {
            PlaneObject plObj = new PlaneObject();
            // Plane levels are saved 1-based; LoadGame subtracts 1 to get the prefab index.
            plObj.level = pl.level;
            plObj.flying = pl.flying;
            plObj.parkingIndex = pl.parkingPlace.GetPlaceIndex();
            savedObj.listPlanes.Add(plObj);
        }

        //Save boxes
        foreach (GiftBox b in listBoxes)
        {
            BoxObject boxObj = new BoxObject();
            // Box indices are 0-based, so adding 1 matches the plane level scale: planeIndex 3
            // saves as planeLevel 4 and reloads as index 3.
            boxObj.planeLevel = b.planeIndex + 1;
            boxObj.parkingIndex = b.parkPlace.GetPlaceIndex();
            savedObj.listBoxes.Add(boxObj);
        }

        string json = JsonUtility.ToJson(savedObj);

        // Everything is one JSON string under one key, and each save replaces the previous one.
        CPlayerPrefs.SetString("saved_list_planes", json);
    }

    public override void OnApplicationPause(bool pause)
    {
        // Pausing saves and stamps the time; resuming measures time away against that stamp.
        base.OnApplicationPause(pause);
        if(pause)
        {
            SaveGame();
            CUtils.SetActionTime("offline_earning");
        }
        else
        {
            CheckAndShowOfflineEarning();
        }
    }

    void OnApplicationQuit()
    {
        //show ads
        if(ConsoliAds.Instance.IsRewardedVideoAvailable(0))
            ConsoliAds.Instance.ShowRewardedVideo (0);
        else if(ConsoliAds.Instance.IsRewardedVideoAvailable(1))
            ConsoliAds.Instance.ShowRewardedVideo (1);
        else if(ConsoliAds.Instance.IsRewardedVideoAvailable(2))
            ConsoliAds.Instance.ShowRewardedVideo (2);
        else
            ConsoliAds.Instance.ShowInterstitial (0);
        
        SaveGame();
        // Stamped on quit too, so the next launch can measure time away.
        CUtils.SetActionTime("offline_earning");
    }

    public void LoadGame()
    {
        // The default is an empty save, so a first launch spawns nothing and FromJson still gets
        // valid lists.
        string json = CPlayerPrefs.GetString("saved_list_planes", "{\"listPlanes\":[],\"listBoxes\":[]}");
        SaveObject so = JsonUtility.FromJson<SaveObject>(json);
        float delay = 0f;
        foreach (PlaneObject planeObj in so.listPlanes)
        {
            ParkingPlace parkPlace = parkingManager.GetPlace(planeObj.parkingIndex);
            // Saved entries whose parking index returns no place are dropped.
            if (parkPlace != null)
            {
                Plane p = SpawnAPlane(planeObj.level - 1, parkPlace);
                if (planeObj.flying)
                {
                    // Flying planes launch staggered at 0, 0.5, 1 s and so on; planes that are not
                    // flying do not advance the delay.
                    p.StartFlyInSecond(delay);
                    delay += 0.5f;
                }
            }
        }

        // Fires at the final delay, e.g. three flying planes start at 0, 0.5 and 1 s and the check
        // runs at 1.5 s; with none it runs after 0 s.
        Timer.Schedule(this, delay, delegate() {
            CheckAndShowOfflineEarning();
        });

        foreach (BoxObject boxObj in so.listBoxes)
        {
            ParkingPlace parkPlace = parkingManager.GetPlace(boxObj.parkingIndex);
            if (parkPlace != null)
            {
                GiftBox b = SpawnABox(boxObj.planeLevel - 1, parkPlace);
                // Restored boxes start opening on their own.
                b.StartAutoOpen();
            }
        }
    }

    public void CheckAndShowOfflineEarning()
    {
        //Check and show offline earning
        int deltaSec = (int)CUtils.GetActionDeltaTime("offline_earning");
        print(deltaSec + " " + slotManager.EarningPerSec);
        // Requires at least 60 s away and a positive earning per second, so 59 s shows nothing. On
        // resume this runs at once; on launch it runs through LoadGame's timer.
        if (deltaSec >= 60 && slotManager.EarningPerSec > 0)
        {
            offEarning.gameObject.SetActive(true);
            offEarning.ShowEarning(deltaSec);
        }
    }

    public void ShowCoinEffect(Vector3 position)
    {
        // Spawned at the origin, then moved to the given world position.
        GameObject gObj = Instantiate(coinEffectPrefab, Vector3.zero, Quaternion.identity);
        gObj.transform.localScale = Vector3.one;
        gObj.transform.position = position;
    }


    public void OnRemoveAdClick()
    {
        if(ConsoliAds.Instance.IsRewardedVideoAvailable(0))
            ConsoliAds.Instance.ShowRewardedVideo (0);
        else if(ConsoliAds.Instance.IsRewardedVideoAvailable(1))
            ConsoliAds.Instance.ShowRewardedVideo (1);
        else if(ConsoliAds.Instance.IsRewardedVideoAvailable(2))
            ConsoliAds.Instance.ShowRewardedVideo (2);
        else
            ConsoliAds.Instance.ShowInterstitial (1);
    }

    /// <summary>
    /// Same ad chain as OnRemoveAdClick, but the fallback is interstitial 2 instead of 1.
    /// </summary>
    public void RestorePurchase()
    {
        if(ConsoliAds.Instance.IsRewardedVideoAvailable(0))
            ConsoliAds.Instance.ShowRewardedVideo (0);
        else if(ConsoliAds.Instance.IsRewardedVideoAvailable(1))
            ConsoliAds.Instance.ShowRewardedVideo (1);
        else if(ConsoliAds.Instance.IsRewardedVideoAvailable(2))
            ConsoliAds.Instance.ShowRewardedVideo (2);
        else
            ConsoliAds.Instance.ShowInterstitial (2);
    }
}
