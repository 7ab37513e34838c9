/// <summary>
/// Kinds of level-up reward, each credited or parked by LevelUpBonus.
/// </summary>
public enum BonusType
{
    Coin, Ruby, Park_Airline, Park_Airline_Ruby
}
