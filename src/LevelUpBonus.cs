/*
 * Grants the reward listed for a new level in Const's tables: coins or rubies go to balances,
 * boxes of the current plane index are parked in empty places, and the label shows the type and
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpBonus : MonoBehaviour
{
    public Text bonusText;

    public void ShowLevelUpBonus(int newLevel)
    {
        // The tables are indexed by level minus one, so newLevel 1 reads entry 0; level 0 or a
        // level past the tables throws.
        BonusType type = Const.LEVEL_BONUS[newLevel - 1];
        int value = Const.LEVEL_BONUS_VALUE[newLevel - 1];
        bonusText.text = type + " " + value;
        switch (type)
        {
            case BonusType.Coin:
                CurrencyController.CreditBalance(0, value);
                break;
            case BonusType.Ruby:
                CurrencyController.CreditBalance(2, value);
                break;
            case BonusType.Park_Airline:
                ParkBoxes(value);
                break;
            // Here the value counts rubies and one box is parked, while for Park_Airline the value
            // counts boxes.
            case BonusType.Park_Airline_Ruby:
                ParkBoxes(1);
                CurrencyController.CreditBalance(2, value);
                break;
        }
    }

    /// <summary>
    /// Each time no empty place is found, one box is skipped, so fewer than count may be parked.
    /// </summary>
    void ParkBoxes(int count)
    {
        for (int i = 0; i < count; i++)
        {
            ParkingPlace place = HomeController.instance.parkingManager.GetEmptyPlace();
            if (place != null)
                HomeController.instance.SpawnABox(Utils.GetCurrentPlaneIndex(), place);
        }
    }
}
