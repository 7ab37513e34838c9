using UnityEngine;
using UnityEngine.UI;

public class MergePlane : MonoBehaviour
{
    public Text levelText;

    public void ShowMergePlane(int fromIndex)
    {
        // Two planes of index fromIndex make one of index fromIndex + 1, whose level is one more.
        levelText.text = (fromIndex + 2).ToString();
    }
}
