/*
 * Keeps each balance in preferences under "balance_" plus its type number; coins default to the
 * configured start coins and the others to zero, and every credit or debit fires onBalanceChanged.
 */
using System;

public class CurrencyController
{
    // 0 is coins, 1 speed, 2 rubies.
    public static Action onBalanceChanged = delegate() { };

    public static float GetBalance(int type)
    {
        return CPlayerPrefs.GetFloat("balance_" + type, type == 0 ? ConfigController.Config.startCoins : 0);
    }

    public static void CreditBalance(int type, float value)
    {
        CPlayerPrefs.SetFloat("balance_" + type, GetBalance(type) + value);
        onBalanceChanged();
    }

    public static void DebitBalance(int type, float value)
    {
        CreditBalance(type, -value);
    }
}
