/*
 * Fills each price label with the coin price below Const.RUBY_PLANE_INDEX and the ruby price from
 * it up; each falls back to the configured base price.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopDialog : MonoBehaviour
{
    // One a plane index.
    public Text[] priceTexts;

    public void ShowDialog()
    {
        for (int i = 0; i < priceTexts.Length; i++)
        {
            priceTexts[i].text = (i < Const.RUBY_PLANE_INDEX ? Utils.GetPrice(i) : Utils.GetPriceRuby(i)).ToString();
        }
    }
}
