public class Config
{
    public float priceIncreasePercent = 7;
    public int rewardedVideoAmount = 5;
    public int startCoins = 1000;
    public int parkingPlaces = 12;
    public int runSlots = 4;
    // Base price of each plane index: coins below Const.RUBY_PLANE_INDEX, rubies from it up.
    public int[] planePrices = { 100, 500, 2000, 8000, 30000, 120000, 500000, 2000000, 10, 20, 40, 80 };
    // Coins a second that a flying plane earns, by level.
    public float[] earningPerSec = { 1, 3, 9, 27, 80, 240, 720, 2000, 6000, 18000, 54000, 160000 };
}
