/*
 * Shows the speed balance, type 1, as plain text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedX2Dialog : MonoBehaviour
{
    public Text speedText;

    public void ShowDialog()
    {
        speedText.text = CurrencyController.GetBalance(1).ToString();
    }
}
