/// <summary>
/// Holds game-wide tuning values as static members: the plane index from which HomeController
/// prices planes in rubies instead of coins, airline price and multiplier tables, and two level
/// bonus tables of 20 entries each.
/// </summary>
public class Const
{
    public const int RUBY_PLANE_INDEX = 8;

    public Const ()
    {
    }

    public static int[] AIRLINE_LEVEL_PRICES = new int[] { 20, 100, 1000, 15000, 300000 };
    /// <summary>
    /// Has six entries, one more than AIRLINE_LEVEL_PRICES.
    /// </summary>
    public static float[] AIRLINE_INCREASE_PERCENT = new float[] { 1.0f, 1.1f, 1.2f, 1.5f, 2.0f, 3.0f };

    public static BonusType[] LEVEL_BONUS = new BonusType[]
    {
        BonusType.Park_Airline, BonusType.Coin, BonusType.Park_Airline, BonusType.Ruby, BonusType.Coin,
        BonusType.Park_Airline_Ruby, BonusType.Coin, BonusType.Ruby, BonusType.Park_Airline, BonusType.Coin,
        BonusType.Coin, BonusType.Ruby, BonusType.Park_Airline_Ruby, BonusType.Coin, BonusType.Coin,
        BonusType.Park_Airline, BonusType.Coin, BonusType.Park_Airline_Ruby, BonusType.Coin, BonusType.Park_Airline_Ruby
    };

    public static int[] LEVEL_BONUS_VALUE = new int[]
    {
        1, 1000, 1, 3, 2000, 5, 5000, 5, 1, 8000,
        12000, 8, 10, 20000, 30000, 1, 50000, 20, 80000, 30
    };


}
