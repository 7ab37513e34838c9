/*
 * Each test drives a fresh Scene through text commands and checks the rendered view, the captured
 * console output and the currency balances, so that buying, exchanging, loading, offline earning,
 * the guide and the bonuses keep their rules on edge cases.
 */
using Xunit;

public class RuleTests : SceneTest
{
    [Fact]
    public void StartHonoursRemovedAdsSpeedX2AndAFinishedGuide()
    {
        CPlayerPrefs.SetInt("ads_removed", 1);
        CPlayerPrefs.SetInt("speed_x2", 1);
        Utils.SetGuideDone();
        // Clearing before building the new scene means the music check only sees what this scene's
        // start printed.
        output.GetStringBuilder().Clear();
        scene = new Scene();
        Assert.DoesNotContain("MainMusic", output.ToString());
        Run("wait 1");
        Assert.DoesNotContain("remove-ad", View);
        Assert.DoesNotContain("guide", View);
    }

    [Fact]
    public void AFullLotOrAShortBalanceDebitsNothing()
    {
        Run("CheckAndSpawnNewPlane 7 false");
        Assert.Contains("toast: Not enough coins!", View);
        // The failed buy must leave the starting 1000 coins untouched.
        Assert.Equal(1000, Balance(0));
        CurrencyController.CreditBalance(0, 9000);
        // After twelve spawns all twelve places are taken, so the thirteenth buy must be refused
        // without a debit.
        for (int i = 0; i < 12; i++)
            Run("CheckAndSpawnNewPlane 0 false");
        float coins = Balance(0);
        Run("CheckAndSpawnNewPlane 0 false");
        Assert.Contains("toast: No more parking space!", View);
        Assert.Equal(coins, Balance(0));
    }

    [Fact]
    public void GuideCountsBuyTapsOnlyUntilDone()
    {
        // With the balance at zero, the buy taps still count towards the guide.
        CurrencyController.DebitBalance(0, 1000);
        Run("OnBuyClick");
        Assert.False(Utils.IsGuideDone());
        Run("OnBuyClick", "OnBuyClick", "wait 2");
        // Three taps record only two because counting stops once the guide is done.
        Assert.Equal(2, Utils.GetBuyedPlane());
        Assert.DoesNotContain("guide", View);
    }

    [Fact]
    public void ExchangeTakesEmptyDashAndNegativeAmounts()
    {
        Run("ShowDialog", "type 5", "type");
        Assert.Contains("valueTxt [0]", View);
        // Neither an empty box nor a lone dash may turn into a number, so the value stays 0.
        Run("type 5", "type -");
        Assert.Contains("valueTxt [0]", View);
        Run("type -3");
        // The sign is dropped, giving 3 times a rate of 10000, which is 30000.
        Assert.Contains("valueTxt [30000] conversionRateTxt [10000] amountInput [3]", View);
        Run("ExchangeClick");
        Assert.Contains("toast: Not enough coins!", View);
        Assert.Contains("ExchangeSpeedDialog", View);
        Assert.Equal(0, Balance(1));
    }

    [Fact]
    public void LoadingSkipsAParkingIndexWithNoPlace()
    {
        // Twelve places are indexed 0 to 11, so index 12 has no place and the plane is skipped.
        SaveGame("{\"level\":1,\"flying\":false,\"parkingIndex\":12}", "{\"planeLevel\":1,\"parkingIndex\":-1}");
        scene = new Scene();
        Run("wait 2");
        Assert.Equal("- - - - - - - - - - - -", Places);
    }

    [Fact]
    public void NoOfflineEarningUnderAMinuteOrWithNothingFlying()
    {
        // Nothing is flying here, while the second save has a flyer but only 59 seconds away,
        // under the one-minute limit.
        SaveGame("{\"level\":2,\"flying\":false,\"parkingIndex\":0}", "");
        PausedAgo(100);
        scene = new Scene();
        Run("wait 1");
        SaveGame("{\"level\":2,\"flying\":true,\"parkingIndex\":0}", "");
        PausedAgo(59);
        scene = new Scene();
        Run("wait 1");
        PausedAgo(100);
        Run("OnApplicationPause true", "OnApplicationPause false");
        Assert.DoesNotContain("OfflineEarning", View);
        Assert.Equal(1000, Balance(0));
    }

    [Fact]
    public void EachBonusKindIsGranted()
    {
        Run("ShowLevelBonus 1", "CloseBonus", "ShowLevelBonus 4", "CloseBonus", "ShowLevelBonus 6", "CloseBonus");
        // Together the three bonuses give 8 of currency 2 and two boxes in the first places.
        Assert.Equal(8, Balance(2));
        Assert.StartsWith("box box -", Places);
        CurrencyController.CreditBalance(0, 9000);
        for (int i = 0; i < 10; i++)
            Run("CheckAndSpawnNewPlane 0 false");
        Run("ShowLevelBonus 13");
        Assert.Equal(18, Balance(2));
        // With the lot full, level 13 adds ten more of currency 2 and leaves no empty place.
        Assert.DoesNotContain("-", Places);
    }
}
