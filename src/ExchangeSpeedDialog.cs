using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class ExchangeSpeedDialog : MonoBehaviour 
{
    /// <summary>
    /// Coins (currency 0) needed per unit of currency 1.
    /// </summary>
    private const int CONVERSION_RATE = 10000;
    public Text valueTxt;
    public Text conversionRateTxt;
    public InputField amountInput;
    float amount;

    public void OnValueChanged()
    {
        // Empty input or a lone minus sign, as typed mid-entry, counts as 0 so float.Parse is not
        // called on it.
        if (string.IsNullOrEmpty(amountInput.text) || amountInput.text == "-")
        {
            amount = 0;
            valueTxt.text = (amount * CONVERSION_RATE).ToString();
            return;
        }
        // Parsed as a float so that a number too long for an int still sets the amount.
        amount = float.Parse(amountInput.text, NumberStyles.Integer);

        // A negative entry is made positive and written back into the field.
        if (amount < 0)
        {
            amount = -amount;
            amountInput.text = amount.ToString();
        }
        // For example, an input of 3 gives 30000.
        float value = amount * CONVERSION_RATE;
        valueTxt.text = value.ToString();
    }

    public void ShowDialog()
    {
        conversionRateTxt.text = CONVERSION_RATE.ToString();
    }

    public void ExchangeClick()
    {
        Sound.instance.Play(Sound.Others.Buy);
        // Uses the amount from the last OnValueChanged. An amount of 0 passes the check and
        // credits nothing.
        float value = amount * CONVERSION_RATE;
        if (CurrencyController.GetBalance(0) >= value)
        {
            CurrencyController.DebitBalance(0, value);
            CurrencyController.CreditBalance(1, amount);
            HomeController.instance.CloseDialog();
        }
        else
        {
            Toast.instance.ShowMessage("Not enough coins!", 2f);
        }
    }
}
