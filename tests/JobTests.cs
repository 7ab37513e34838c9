/*
 * Drives a built scene with the console's tap lines and asserts on the printed view, balances,
 * places and output. Balances are also set directly through CurrencyController before taps, with 0
 * for coins, 1 for speed and 2 for rubies. "wait" lines advance the engine clock so that delayed
 * steps, such as the guide, take-offs and box openings, have run before the checks.
 */
using ConsoliDLL;
using Xunit;

public class JobTests : SceneTest
{
    [Fact]
    public void StartShowsAdsMusicPlacesPriceAndGuide()
    {
        // The scene's Start printed the banner, the rewarded video of slot 0 and the music before
        // the test body runs.
        Assert.Contains("ad: banner 0\nad: rewarded video 0\nplays MainMusic", output.ToString());
        Run("wait 1");
        // After a second the guide is up, since it is not yet marked done, and all twelve places
        // are empty.
        Assert.StartsWith("coins 1000  speed 0  rubies 0  buy 100\nguide points at the buy button\nremove-ad button\nplaces: - - - - - - - - - - - -", View);
    }

    [Fact]
    public void BuyParksThePlaneAndRaisesThePrice()
    {
        Run("wait 1", "OnBuyClick");
        Assert.Equal(900, Balance(0));
        // One buy takes the price of 100 from 1000 coins and raises the price by the configured 7
        // percent, from 100 to 107.
        Assert.Contains("buy 107", View);
        Assert.StartsWith("1 -", Places);
        Assert.Contains("guide", View);
        // After the second buy and two seconds, the guide is gone and marked done.
        Run("OnBuyClick", "wait 2");
        Assert.DoesNotContain("guide", View);
        Assert.True(Utils.IsGuideDone());
    }

    [Fact]
    public void BuyingARubyPlaneIntoABox()
    {
        CurrencyController.CreditBalance(2, 15);
        // Index 8 is the first ruby plane at 10 rubies: 15 minus 10 leaves 5, the next ruby price
        // is 12, and true parks it as a box in the first place.
        Run("CheckAndSpawnNewPlane 8 true");
        Assert.Equal(5, Balance(2));
        Assert.Equal(12, Utils.GetPriceRuby(8));
        Assert.StartsWith("box -", Places);
        // Five rubies no longer cover 12, so the second buy fails with a toast.
        Assert.Contains("Not enough rubies!", Run("CheckAndSpawnNewPlane 8 false") + View);
    }

    [Fact]
    public void ShopShowsPricesAndClosingOpensBoxes()
    {
        CurrencyController.CreditBalance(2, 10);
        Run("CheckAndSpawnNewPlane 1 true", "CheckAndSpawnNewPlane 8 true", "ShowShopDialog");
        // Index 1 now costs 535, which is 500 raised by 7 percent, and ruby index 8 costs 12;
        // untouched indices show their configured base prices.
        Assert.Contains("ShopDialog: priceTexts [100 535 2000 8000 30000 120000 500000 2000000 12 20 40 80]", View);
        Run("CloseShop");
        Assert.DoesNotContain("ShopDialog", View);
        // Closing the shop opened both boxes, into levels 2 and 9, one more than their indices.
        Assert.StartsWith("2 9 -", Places);
    }

    [Fact]
    public void CareerShowsTheHighestLevel()
    {
        // A bought level 1 plane and a level 2 plane from index 1 make 2 the highest level.
        Run("OnBuyClick", "CheckAndSpawnNewPlane 1 false", "ShowCareerDialog");
        Assert.Contains("CareerDialog: levelText [2]", View);
        Run("CloseDialog");
        Assert.DoesNotContain("CareerDialog", View);
    }

    [Fact]
    public void SpeedX2ShowsTheSpeedBalanceWithAnInterstitial()
    {
        CurrencyController.CreditBalance(1, 3);
        // Run's result holds the printed output, here the interstitial line that ConsoliAds
        // prints.
        Assert.Contains("ad: interstitial 0", Run("ShowSpeedX2Dialog"));
        Assert.Contains("SpeedX2Dialog: speedText [3]", View);
        Run("CloseDialog");
        Assert.DoesNotContain("SpeedX2Dialog", View);
    }

    [Fact]
    public void FreeRubiesForAnAd()
    {
        Run("ShowExchangeDialog");
        // The reward matches the configured rewardedVideoAmount of 5; after the ruby shop round
        // trip, the rubies stand at 10.
        Assert.Contains("toast: You got 5 free rubies", View);
        Run("ShowRubyShop", "CloseRubyShop");
        Assert.Equal(10, Balance(2));
    }

    [Fact]
    public void ExchangeCoinsForSpeed()
    {
        CurrencyController.CreditBalance(0, 19000);
        // 1000 starting coins plus 19000 make 20000; the huge amount fails for lack of coins and
        // leaves speed at 0.
        Run("ShowDialog", "type 2", "type 99999999999", "ExchangeClick");
        Assert.Contains("toast: Not enough coins!", View);
        Assert.Equal(0, Balance(1));
        Run("type 2");
        // At a rate of 10000 coins per speed, 2 speed costs 20000, exactly the balance.
        Assert.Contains("ExchangeSpeedDialog: valueTxt [20000] conversionRateTxt [10000] amountInput [2]", View);
        Run("ExchangeClick");
        Assert.Equal(0, Balance(0));
        Assert.Equal(2, Balance(1));
        // The exchange spends all the coins, credits 2 speed and closes the dialog.
        Assert.DoesNotContain("ExchangeSpeedDialog", View);
    }

    [Fact]
    public void NewPlaneDialogShowsTheMergedLevel()
    {
        // Index 2 merges into index 3, which is shown as level 4.
        Run("ShowMergeNewPlane 2");
        Assert.Contains("MergePlane: levelText [4]", View);
        Run("CloseMergePlane");
        Assert.DoesNotContain("MergePlane", View);
    }

    [Fact]
    public void LevelBonusWaitsForTheOpenDialog()
    {
        // While the merge dialog is open, the bonus is held back, even after a second.
        Run("ShowMergeNewPlane 0", "ShowLevelBonus 2", "wait 1");
        Assert.DoesNotContain("LevelUpBonus", View);
        Run("CloseMergePlane", "wait 1");
        // Once that dialog closes, the bonus adds 1000 coins to the starting 1000.
        Assert.Contains("LevelUpBonus: bonusText [Coin 1000]", View);
        Assert.Equal(2000, Balance(0));
        Run("CloseBonus");
        Assert.DoesNotContain("LevelUpBonus", View);
    }

    [Fact]
    public void SavedPlanesAndBoxesComeBack()
    {
        // The save holds three planes at places 0 to 2, two of them marked flying, and a level 1
        // box at place 3.
        SaveGame("{\"level\":2,\"flying\":true,\"parkingIndex\":0},{\"level\":3,\"flying\":true,\"parkingIndex\":1},{\"level\":1,\"flying\":false,\"parkingIndex\":2}",
            "{\"planeLevel\":1,\"parkingIndex\":3}");
        scene = new Scene();
        Run("wait 0.3");
        // The flying planes take off one after another, level 2 by 0.3 seconds and level 3 by 0.6,
        // while the level 1 plane stays parked.
        Assert.StartsWith("2^ 3 1 box -", Places);
        Run("wait 0.3");
        Assert.StartsWith("2^ 3^ 1 box -", Places);
        Run("wait 1", "quit");
        scene = new Scene();
        // A box bought for index 1 survives the pause; after the next reload the boxes have
        // opened, into level 1 at place 3 and level 2 at place 4.
        Run("wait 1", "CheckAndSpawnNewPlane 1 true", "OnApplicationPause true");
        scene = new Scene();
        Run("wait 1");
        Assert.StartsWith("2^ 3^ 1 1 2 -", Places);
    }

    [Fact]
    public void OfflineEarningsAreCreditedForTheTimeAway()
    {
        SaveGame("{\"level\":2,\"flying\":true,\"parkingIndex\":0}", "");
        // A flying level 2 plane earns 3 coins a second, so 100 seconds away credit 300, giving
        // 1300.
        PausedAgo(100);
        scene = new Scene();
        Run("wait 1");
        Assert.Contains("OfflineEarning: earningText [300]", View);
        Assert.Equal(1300, Balance(0));
        Run("CloseOffEarning");
        PausedAgo(60);
        // Resuming after 60 seconds credits 180 more, 1480 in all.
        Run("OnApplicationPause false");
        Assert.Equal(1480, Balance(0));
    }

    [Fact]
    public void CoinEffectAppearsWhereAsked()
    {
        // The three numbers become the effect's Vector3 position.
        Run("ShowCoinEffect 1 2 0");
        Assert.Contains("coin effect at (1, 2, 0)", View);
    }

    [Fact]
    public void RemoveAdAndRestoreShowAnAdThroughTheFallbackChain()
    {
        // Only slot 0 is loaded here, and ConsoliAds shows a loaded slot once; the clicks then
        // step through rewarded slots 1 and 2 and interstitials 1 and 2.
        ConsoliAds.Instance.LoadRewarded(0);
        Assert.Contains("rewarded video 0", Run("OnRemoveAdClick"));
        Assert.Contains("rewarded video 1", Run("RestorePurchase"));
        Assert.Contains("rewarded video 2", Run("OnRemoveAdClick"));
        Assert.Contains("interstitial 1", Run("OnRemoveAdClick"));
        Assert.Contains("interstitial 2", Run("RestorePurchase"));
    }
}
