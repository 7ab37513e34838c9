/*
 * Credits and shows coins for time away: the seconds times the run slots' current earnings per
 * second.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfflineEarning : MonoBehaviour
{
    public Text earningText;

    public void ShowEarning(int deltaSec)
    {
        float earning = deltaSec * HomeController.instance.slotManager.EarningPerSec;
        CurrencyController.CreditBalance(0, earning);
        earningText.text = earning.ToString();
    }
}
